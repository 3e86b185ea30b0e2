using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The advert manager's prompt: a video offered for gems or gold, the reward once it is watched,
/// or in rate mode the request to rate the game. Its buttons call AdvertManager.PressAcceptButton
/// and PressCancleButton.
/// </summary>
public class VideoUI : UIMaster
{
    public Expandable expandable;

    public Text titleText;
    public Text descText;
    public Text rewardText;
    public Image rewardIcon;
    public Button acceptButton;
    public Text acceptText;
    public Text cancelText;

    private bool watched;

    public void SetWatched(bool newWatched)
    {
        watched = newWatched;
    }

    public override void UpdatePanel()
    {
        AdvertManager advertManager = GetAdvertManager();

        if (advertManager.RateMode())
        {
            titleText.text = "Enjoying the game?";
            descText.text = "Please rate us on the store.";
            rewardText.gameObject.SetActive(false);
            rewardIcon.gameObject.SetActive(false);
            acceptButton.gameObject.SetActive(true);
            acceptText.text = "Rate";
            cancelText.text = "Later";
            return;
        }

        rewardText.gameObject.SetActive(true);
        rewardIcon.gameObject.SetActive(true);

        // The reward was decided when the prompt opened: 10 gems, or gold worth 50 enemies.
        if (advertManager.IsGemReward())
        {
            rewardText.text = "10";
            rewardIcon.sprite = GetUIManager().gemSprite;
        }
        else
        {
            rewardText.text = ConvertNumberToNiceNumber(advertManager.GetGoldForVideo());
            rewardIcon.sprite = GetUIManager().coinSprite;
        }

        // Once watched, only the close button is left.
        if (watched)
        {
            titleText.text = "Thank you!";
            descText.text = "You received";
            acceptButton.gameObject.SetActive(false);
            cancelText.text = "Continue";
        }
        else
        {
            titleText.text = "Free reward";
            descText.text = "Watch a video to receive";
            acceptButton.gameObject.SetActive(true);
            acceptText.text = "Watch";
            cancelText.text = "No thanks";
        }
    }
}
