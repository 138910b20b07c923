/*
 * Clicking sends a Facebook invite through Soomla Profile, but only when already logged in;
 * otherwise nothing happens.
 */
using UnityEngine;
using Soomla.Store;
using Soomla.Profile;
using System;

public class Invite : MonoBehaviour 
{

	void OnClick ()
	{
		if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
		{
			SoomlaProfile.Invite(Provider.FACEBOOK,"Let's play Boboiboy Bounce & Blast!https://play.google.com/store/apps/details?id=com.brabelia.bounceandblast&hl=en", "Boboiboy", String.Empty, null);
		}

	}

}
