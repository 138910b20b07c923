// Stand-in for the Soomla Profile add-on (not the real library): a local sign-in service.
// Login always succeeds for one local stand-in user, the contact list is empty and invites are
// only logged.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message)
		{
			Debug.Log(tag + ": " + message);
		}
	}

	/// <summary>A flat JSON object of string values.</summary>
	public class JSONObject
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value)
		{
			fields.Add(new KeyValuePair<string, string>(name, value));
		}

		/// <summary>Compact form; pretty printing is not done.</summary>
		public string print(bool pretty)
		{
			StringBuilder sb = new StringBuilder("{");
			for (int i = 0; i < fields.Count; i++)
			{
				if (i > 0) sb.Append(',');
				sb.Append(Quote(fields[i].Key)).Append(':').Append(Quote(fields[i].Value));
			}
			return sb.Append('}').ToString();
		}

		static string Quote(string s)
		{
			return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}

namespace Soomla.Profile
{
	public enum Provider
	{
		/// <summary>
		/// Only one provider exists here; the real enum lists several social networks.
		/// </summary>
		FACEBOOK,
	}

	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;
		public string Username;

		public UserProfile(Provider provider, string profileId, string username)
		{
			Provider = provider;
			ProfileId = profileId;
			Username = username;
		}

		public JSONObject toJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("provider", Provider.ToString().ToLowerInvariant());
			json.AddField("profileId", ProfileId);
			json.AddField("username", Username);
			return json;
		}
	}

	public class SocialPageData<T>
	{
		public List<T> PageData = new List<T>();
		public int PageNumber;
		public bool HasMore;
	}

	public abstract class Reward
	{
		public string ID;
		public string Name;

		protected Reward(string id, string name)
		{
			ID = id;
			Name = name;
		}
	}

	public class BadgeReward : Reward
	{
		public BadgeReward(string id, string name) : base(id, name) { }
	}

	public static class ProfileEvents
	{
		public static event Action OnSoomlaProfileInitialized;
		/// <summary>(user, payload)</summary>
		public static event Action<UserProfile, string> OnLoginFinished;
		/// <summary>(provider, contacts page, payload)</summary>
		public static event Action<Provider, SocialPageData<UserProfile>, string> OnGetContactsFinished;
		public static event Action OnUserRatingEvent;

		static ProfileEvents()
		{
			EngineHost.OnReset += () =>
			{
				OnSoomlaProfileInitialized = null;
				OnLoginFinished = null;
				OnGetContactsFinished = null;
				OnUserRatingEvent = null;
			};
		}

		internal static void RaiseInitialized()
		{
			if (OnSoomlaProfileInitialized != null) OnSoomlaProfileInitialized();
		}

		internal static void RaiseLoginFinished(UserProfile user, string payload)
		{
			if (OnLoginFinished != null) OnLoginFinished(user, payload);
		}

		internal static void RaiseGetContactsFinished(Provider provider, SocialPageData<UserProfile> page, string payload)
		{
			if (OnGetContactsFinished != null) OnGetContactsFinished(provider, page, payload);
		}
	}

	public static class SoomlaProfile
	{
		static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();

		static SoomlaProfile()
		{
			EngineHost.OnReset += () => loggedIn.Clear();
		}

		public static void Initialize()
		{
			Debug.Log("Profile: initialized");
			ProfileEvents.RaiseInitialized();
		}

		/// <summary>Signs the local stand-in user in; the reward is not used.</summary>
		public static void Login(Provider provider, string payload, Reward reward)
		{
			loggedIn.Add(provider);
			Debug.Log("Profile: logged in to " + provider);
			// OnLoginFinished is raised before Login returns, with no started, failed or cancelled
			// event, whereas the real service reports the result later, once the provider answers.
			ProfileEvents.RaiseLoginFinished(new UserProfile(provider, "local-user", "Local Player"), payload);
		}

		public static void Logout(Provider provider)
		{
			loggedIn.Remove(provider);
			Debug.Log("Profile: logged out of " + provider);
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return loggedIn.Contains(provider);
		}

		/// <summary>The stand-in user has no contacts: one empty, last page.</summary>
		public static void GetContacts(Provider provider, int pageNumber, string payload)
		{
			SocialPageData<UserProfile> page = new SocialPageData<UserProfile>();
			page.PageNumber = pageNumber;
			ProfileEvents.RaiseGetContactsFinished(provider, page, payload);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle, string payload, Reward reward)
		{
			// Only inviteMessage is used; dialogTitle, payload and reward are ignored and no
			// invite event is raised, whereas the real service opens the provider's invite dialog.
			Debug.Log("Invite: " + inviteMessage);
		}
	}
}
