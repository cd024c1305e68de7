// Stand-in for the publisher's SDK user service (sign-in id, mail, ad page, gift codes). No server is here: the
// user id is a local one made once and kept in PlayerPrefs, there is no mail, and every gift code is refused (the
// callback's onGotCDKey gets an empty answer, which the game shows as a wrong code).
using System;
using UnityEngine;

#pragma warning disable CS8981 // the SDK names this type in lower case
namespace GMGSDK
{
    public static class user
    {
        private const string UidKey = "GMGSDK_uid";

        public static string getUid()
        {
            if (!PlayerPrefs.HasKey(UidKey))
            {
                PlayerPrefs.SetString(UidKey, Guid.NewGuid().ToString("N").Substring(0, 12));
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetString(UidKey);
        }

        public static int getNeverReadMailNum()
        {
            return 0;
        }

        public static void showMailDialog()
        {
            GMGSDK.Log("showMailDialog");
        }

        public static void getAdPage()
        {
            GMGSDK.Log("getAdPage");
        }

        /// <summary>Refuses the code at once through the registered callback.</summary>
        public static void getCDKey(string code)
        {
            GMGSDK.Log("getCDKey", code);
            if (GMGSDK.callback != null)
            {
                GMGSDK.callback.onGotCDKey(string.Empty);
            }
        }
    }
}
