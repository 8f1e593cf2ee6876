// Stands in for C2SReviewPlugin, the store-review plug-in (when to ask for a review, the store's review
// page) behind ModuleManager's review calls. A plain stand-in written for this project from the game's
// calls: no quest asks for a review (review quest 0 = none); it asks (checkReviewPopup) until the player
// has opened the review page or said no (setRepeatCheck(1)); the page is not shown, a line goes to the log.
public class C2SReviewPlugin
{
    private bool answered;

    public int getReviewQuestID() { return 0; }
    public bool checkReviewPopup() { return !answered; }
    public void setRepeatCheck(int check) { if (check == 1) answered = true; }

    public void showReviewPage()
    {
        answered = true;
        System.Console.WriteLine("[Review] the store's review page");
    }
}
