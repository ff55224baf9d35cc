/*
 * Keeps the player's score and mirrors each change to LegoAPI.Instance currency, adding either an
 * amount from the event or the currency the last game earned.
 */
using UnityEngine;
using DeepThought;

public class PlayerDataFacade : TreeItem {
    public string avatarImage = string.Empty;
    public int Score = 0;
    
    public override void receiveEvent(TreeItem eventTreeItem) {
        base.receiveEvent(eventTreeItem);
        string eventString = eventTreeItem.getItem("event").Value.String;
        switch (eventString) {
            case "addToScore":
                addToScore(eventTreeItem.getItem("score").Value.Int);
                break;
            case "addLatestScore":
                addToScore(Facades<GameControllerFacade>.Instance.playerCurrencyEarned);
                break;

        }
    }
    
    /// <summary>
    /// Updates the local score first, then deposits the same amount through LegoAPI with no
    /// callbacks.
    /// </summary>
    public void addToScore(int val) {
        Score += val;
        LegoAPI.Instance.DepositCurrency(val, null, null);
    }

    public void subtractFromScore(int val) {
        Score -= val;
        LegoAPI.Instance.WithdrawCurrency(val, null, null);
    }    
}
