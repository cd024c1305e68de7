// Stand-in for the publisher's SDK (billing, ads, sign-in, mail, gift codes, analytics, cross-promotion). None of
// its services is here, so: a charge answers unpaid, an ad answers not watched, a gift code is refused (see user),
// cross-promotion has no games, and each analytics call writes one log line. Only a test may change the charge and
// ad answers, with TestOnlySetAnswers; Init puts them back to unpaid and not watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GMGSDK
{
    public static class GMGSDK
    {
        internal static SDKCallback callback;
        private static bool s_ChargePaid;
        private static bool s_AdWatched;

        public static void Init(SDKCallback sdkCallback)
        {
            callback = sdkCallback;
            s_ChargePaid = false;
            s_AdWatched = false;
            Log("Init");
        }

        /// <summary>For tests only: the answer the next charges and ads get. Init resets both to false.</summary>
        public static void TestOnlySetAnswers(bool chargePaid, bool adWatched)
        {
            s_ChargePaid = chargePaid;
            s_AdWatched = adWatched;
        }

        /// <summary>Answers buyBack at once: false, unpaid.</summary>
        public static void DoCharge(int cid, bool flag, int itemFor, int consumePath, Action<bool> buyBack)
        {
            Log("DoCharge", cid, flag, itemFor, consumePath);
            if (buyBack != null)
            {
                buyBack(s_ChargePaid);
            }
        }

        /// <summary>Answers callback at once: not watched, with viod_iserr (the video data could not be had).</summary>
        public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> callback)
        {
            Log("ShowAdAndVideo", pos);
            if (callback != null)
            {
                callback(s_AdWatched, PushType.T_Video, s_AdWatched ? AdPlayResultCode.suss : AdPlayResultCode.viod_iserr, 0);
            }
        }

        /// <summary>Answers callback at once with an empty list: no games to promote.</summary>
        public static void GetGamePromotionData(bool flag, int type, Action<List<GameShowData>> callback)
        {
            if (callback != null)
            {
                callback(new List<GameShowData>());
            }
        }

        public static void SendPageLog(bool isPage, string oriPage, string goalPage, string before)
        {
            Log("SendPageLog", isPage, oriPage, goalPage, before);
        }

        public static void SendGameOverLog(bool win, int reviveNum, float distance, int value, int useTime, int coins)
        {
            Log("SendGameOverLog", win, reviveNum, distance, value, useTime, coins);
        }

        public static void SendStartGameLog()
        {
            Log("SendStartGameLog");
        }

        public static void SendConsumeLog(bool flag, int num, int itemId, int forItemId, int panelType)
        {
            Log("SendConsumeLog", flag, num, itemId, forItemId, panelType);
        }

        public static void SendGamePromotionLog(int pos, int id)
        {
            Log("SendGamePromotionLog", pos, id);
        }

        /// <summary>One log line naming the call and its arguments.</summary>
        internal static void Log(string call, params object[] args)
        {
            Debug.Log("GMGSDK." + call + "(" + string.Join(", ", args) + ")");
        }
    }
}
