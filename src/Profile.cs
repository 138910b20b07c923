using UnityEngine;
using Soomla.Profile;
using Soomla;
using Soomla.Store;

public class Profile : MonoBehaviour 
{
	public GameObject clickBlocker;
	public GameObject disableThis;
	public static bool isInitialized=false;
    public static GameObject deactivateFB=null;

	// Use this for initialization
	void Start () 
	{
		if (!isInitialized)
		{
		ProfileEvents.OnSoomlaProfileInitialized += () => 
		{
			SoomlaUtils.LogDebug("ExampleWindow", "SoomlaProfile Initialized !");
		};

		ProfileEvents.OnLoginFinished += onLoginFinished;

		ProfileEvents.OnGetContactsFinished 
			+= (Provider provider, SocialPageData<UserProfile> contactsData, string payload) => 
		{
			SoomlaUtils.LogDebug("ExampleWindow", "get contacts for: " + contactsData.PageData.Count 
			                     + " page: " + contactsData.PageNumber + " More? " + contactsData.HasMore);

			foreach (UserProfile userProfile in contactsData.PageData) 
			{
				SoomlaUtils.LogDebug("ExampleWindow", "Contact: " + userProfile.toJSONObject().print(false));
			}

			if (contactsData.HasMore)
			{
				SoomlaProfile.GetContacts(targetProvider, contactsData.PageNumber + 1, string.Empty);
			}
		};

		ProfileEvents.OnUserRatingEvent += () => 
		{
			SoomlaUtils.LogDebug("ExampleWindow", "User opened rating page");
		};

			SoomlaProfile.Initialize();
			isInitialized = true;
		}
        #if UNITY_ANDROID
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        #endif
	}

	public static void onLoginFinished(UserProfile UserProfile, string payload)
	{
		SoomlaUtils.LogDebug("ExampleWindow", "login finished for: " + UserProfile.toJSONObject().print(false));
		StoreInventory.GiveItem(StoreInfo.Currencies[0].ItemId, 5);
		SoomlaProfile.GetContacts(Provider.FACEBOOK, 0, string.Empty);        
	}

	void Update () 
	{
	}

	private Provider targetProvider = Provider.FACEBOOK;
	private Reward exampleReward = new BadgeReward("example_reward","Example Social Reward");

    public void Logout()
    {
    	
    	if(SoomlaProfile.IsLoggedIn(targetProvider))
		{
{
			SoomlaProfile.Logout(targetProvider);
                Debug.Log("Logout");
            
        }
    }
}

	void OnClick ()
	{
		SoomlaProfile.Login(targetProvider, string.Empty, null);
		clickBlocker.SetActive(true);
		disableThis.SetActive(false);
	}


}
