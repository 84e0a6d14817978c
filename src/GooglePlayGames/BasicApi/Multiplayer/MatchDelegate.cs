namespace GooglePlayGames.BasicApi.Multiplayer {
    using System;

    /// <summary>
    /// Delegate type used to indicate a turn-based match has been received.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
