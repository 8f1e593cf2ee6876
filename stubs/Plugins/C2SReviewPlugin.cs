// Stands in for C2SReviewPlugin, the store-review plug-in (when to ask for a review, the store's review
// page) behind ModuleManager's review calls. A plain stand-in written for this project from the game's
// calls: it never asks for a review (review quest 0 = none, no review popup due), and opens no page.
public class C2SReviewPlugin
{
    public int getReviewQuestID() { return 0; }
    public bool checkReviewPopup() { return false; }
    public void setRepeatCheck(int check) { }
    public void showReviewPage() { }
}
