// Stands in for C2SGameCenter, the achievements plug-in (ValrefenGameCenterManager). A plain stand-in
// written for this project from the game's calls: achievement progress in percent is kept in memory
// (the highest reported, at most 100); 100 is complete. The achievements UI is not shown: its opening goes to the log.
using System.Collections.Generic;

public class C2SGameCenter
{
    private static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

    public void AddAchievementProgress(string achievementId, float percent)
    {
        float now;
        progress.TryGetValue(achievementId, out now);
        progress[achievementId] = System.Math.Min(100f, System.Math.Max(now, percent));
    }

    public bool IsAchievementComplete(string achievementId)
    {
        float now;
        return progress.TryGetValue(achievementId, out now) && now >= 100f;
    }

    public void ShowAchievementUI()
    {
        System.Console.WriteLine("[GameCenter] ShowAchievementUI: " + progress.Count + " achievements in progress");
    }
}
