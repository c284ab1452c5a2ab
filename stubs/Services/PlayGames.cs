// Stands in for Prime31's Play Games plug-in (PlayGameServices, GPGManager, GPGScore,
// GPGLeaderboardTimeScope, Prime31.Utils): a local player named after this machine's user, with
// scores kept per leaderboard in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPGLeaderboardTimeScope { AllTime }

public class GPGScore
{
    public string displayName;
    public int rank;
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;

    internal static void Authenticated(string player) { authenticationSucceededEvent?.Invoke(player); }
    internal static void ScoreLoaded(GPGScore score) { loadCurrentPlayerLeaderboardScoreSucceededEvent?.Invoke(score); }
}

public static class PlayGameServices
{
    static string player;
    internal static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }

    public static bool isSignedIn() { return player != null; }

    /// <summary>
    /// Sign-in here needs no account or network: it succeeds at once as this machine's user and
    /// raises the success event before returning, whereas the plug-in signs in with a Google
    /// account and reports back later.
    /// </summary>
    public static void authenticate()
    {
        player = Environment.UserName;
        GPGManager.Authenticated(player);
    }

    public static void signOut() { player = null; }

    public static void submitScore(string leaderboardId, long score)
    {
        if (player == null) return;
        if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new Dictionary<string, long>();
        boards[leaderboardId][player] = score;
    }

    static GPGScore Current(string leaderboardId)
    {
        boards.TryGetValue(leaderboardId, out var scores);
        long mine = scores != null && scores.TryGetValue(player, out long s) ? s : 0;
        int above = scores == null ? 0 : scores.Count(p => p.Key != player && p.Value > mine);
        return new GPGScore { displayName = player, rank = above + 1 };
    }

    public static void showLeaderboard(string leaderboardId)
    {
        if (player != null) Prime31.Utils.logObject(Current(leaderboardId));
    }

    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalCenteredOnly)
    {
        if (player != null) GPGManager.ScoreLoaded(Current(leaderboardId));
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(string.Join(", ", obj.GetType().GetFields().Select(f => f.Name + ": " + f.GetValue(obj))));
        }
    }
}
