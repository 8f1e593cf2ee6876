// Stands in for C2SReviewPlugin, the store-review plug-in (when to ask for a review, the store's review
// page) behind ModuleManager's review calls. A plain stand-in written for this project from the game's
// calls: its review quest is main quest 2 (the new account's first main quest), whose finish asks for the review
// (PopupOK, while the quest's exp brings no level-up); it asks (checkReviewPopup) until the player has opened the
// review page or said no (setRepeatCheck(1)), an answer the device keeps between starts (in its preferences:
// PlayerPrefs here); the page is not shown, a line goes to the log.
public class C2SReviewPlugin
{
    private const string Answered = "C2SReview_Answered";

    public int getReviewQuestID() { return 2; }
    public bool checkReviewPopup() { return UnityEngine.PlayerPrefs.GetInt(Answered) == 0; }
    public void setRepeatCheck(int check) { if (check == 1) UnityEngine.PlayerPrefs.SetInt(Answered, 1); }

    public void showReviewPage()
    {
        UnityEngine.PlayerPrefs.SetInt(Answered, 1);
        System.Console.WriteLine("[Review] the store's review page");
    }
}
