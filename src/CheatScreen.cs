/*
 * Lets the player step through four apparel reels and a list of hair accessories on the customer
 * avatar. init builds a background group and a carousel group whose four arrow buttons all call
 * onButtonPress. showScreen fetches the customer avatar, which updateGirl then dresses. Arrow
 * presses change the index of the current reel (reelID) or the accessory index, wrap at either
 * end, and call updateGirl. hideScreen tweens both groups out, and hideComplete finishes hiding
 * and dispatches the event chosen by navigation.
 */
using UnityEngine;

using System;

using DeepThought;

public class CheatScreen : FriendsScreen
{
    // constants
    private const float BUTTON_GAP = 20;
    private static Vector2 carouselButtonSize = new Vector2(140, 140);
    private static Vector2 menuButtonSize = new Vector2(143, 119);
    /// <summary>
    /// The arrows are centred on mid-screen height and inset BUTTON_GAP from each side. On a
    /// 1024x768 screen, left sits at (20, 314) and right at x = 1024 - 160 = 864. Screen size is
    /// read once, when the instance is created.
    /// </summary>
    private Rect leftButtonRect = new Rect(BUTTON_GAP, Screen.height/2f - CheatScreen.carouselButtonSize.y / 2, CheatScreen.carouselButtonSize.x, CheatScreen.carouselButtonSize.y);
    private Rect rightButtonRect = new Rect(Screen.width - (BUTTON_GAP + CheatScreen.carouselButtonSize.x), Screen.height / 2f - CheatScreen.carouselButtonSize.y / 2, CheatScreen.carouselButtonSize.x, CheatScreen.carouselButtonSize.y);
    /// <summary>
    /// The accessory arrows sit 200 px above mid-screen, for example y = 184 on a 768-high screen.
    /// </summary>
    private Rect leftAButtonRect = new Rect(BUTTON_GAP, Screen.height / 2f -200, CheatScreen.carouselButtonSize.x, CheatScreen.carouselButtonSize.y);
    private Rect rightAButtonRect = new Rect(Screen.width - (BUTTON_GAP + CheatScreen.carouselButtonSize.x), Screen.height / 2f -200, CheatScreen.carouselButtonSize.x, CheatScreen.carouselButtonSize.y);
    private Rect screenSize = new Rect(0, 0, Screen.width, Screen.height);
    
     // strings
    private const string BACKGROUND_STYLE = "DUG_compareBG";
    private const string LEFT_BUTTON_STYLE = "DUG_btnMoveLeft";
    private const string RIGHT_BUTTON_STYLE = "DUG_btnMoveRight";
    private const string BLANK_STYLE_NAME = "DUG_empty";
    /// <summary>
    /// Set when back is pressed and read in hideComplete after the hide tween, to choose the event
    /// to dispatch.
    /// </summary>
    private string navigation = string.Empty;
    // variables        
    private ComponentGroup background;
    private ComponentGroup lockedGroup;
    private ComponentGroup alreadyPurchasedGroup;       
    private ComponentGroup carouselGroup;
    // gameworld int vars
    private GameItem_Avatar customer;
  
    /// <summary>
    /// Selects which of the four body-part slots the arrow buttons change; the submit button cycles
    /// it through 0..3.
    /// </summary>
    private int reelID;
    /// <summary>
    /// Holds one current item index per slot, indexing apparelFacade.apparelItems[slot]. Every
    /// index starts at 0.
    /// </summary>
    private int[] bodyPartsID =new int[4];

    /// <summary>
    /// Index into accessories; the LEFTA and RIGHTA buttons wrap it.
    /// </summary>
    private int aID;
    private string[] accessories = new string[] {"A_Aliceband","A_Bow","A_Butterflypin","A_Crownpin","A_Flowerpin1","A_Flowerpin2","A_Glasses","A_Heartpin","A_Musicnotepin","A_Pawprintpin","A_Starpin"}; 
    // gameworld object vars
    private ApparelFacade apparelFacade;   
      
    public override void init()
    {
        screenName = "CarouselScreen";
        base.init();
        apparelFacade = Facades<ApparelFacade>.Instance;
        background = createGroup("background", screenSize, BACKGROUND_STYLE);
        carouselGroup = createGroup("upgradeGroup", screenSize, BLANK_STYLE_NAME);

        // Each button's name is also its switch key in onButtonPress, so the style constants serve
        // as the names of the reel arrows.
        carouselGroup.createButton(LEFT_BUTTON_STYLE, leftButtonRect, LEFT_BUTTON_STYLE, string.Empty, onButtonPress);
        carouselGroup.createButton(RIGHT_BUTTON_STYLE, rightButtonRect, RIGHT_BUTTON_STYLE, string.Empty, onButtonPress);
        carouselGroup.createButton("LEFTA", leftAButtonRect, LEFT_BUTTON_STYLE, string.Empty, onButtonPress);
        carouselGroup.createButton("RIGHTA", rightAButtonRect, RIGHT_BUTTON_STYLE, string.Empty, onButtonPress);
      
      
    }
    
    // Object event methods
    public override void onButtonPress(ButtonSuperclass btnPressed)
    {
        
        switch (btnPressed.name)
        {
            case "btnBack":
                hideScreen();
                navigation = "Back";              
                break;
            case LEFT_BUTTON_STYLE:
                // Stepping left from index 0 gives -1, which is reset to the reel's last item; a
                // 5-item reel goes 0 -> 4.
                bodyPartsID[reelID]--;
                if (bodyPartsID [reelID] <0)
                {
                    bodyPartsID[reelID]= apparelFacade.apparelItems[reelID].Length-1;
                }
                Debug.LogWarning(bodyPartsID[reelID]);
                updateGirl();
                break;
            case RIGHT_BUTTON_STYLE:
                bodyPartsID[reelID]++;
                // Stepping right past the last index wraps back to 0.
                if (bodyPartsID [reelID]==apparelFacade.apparelItems[reelID].Length)
                {
                    bodyPartsID[reelID]=0;
                }
              Debug.LogWarning(bodyPartsID[reelID]);
                updateGirl();
                break;    
            case "LEFTA":
                aID--;
                if (aID <0)
                {
                    aID=accessories.Length-1;
                }
                updateGirl();
                break;
            case "RIGHTA":
                aID++;
                if (aID>= accessories.Length)
                {
                    aID=0;
                }
                updateGirl();
                break;
                case "btnSubmit":
                // Submit only changes which reel the arrows act on and does not redraw the avatar.
                reelID++;
                if (reelID ==4)
                {
                    reelID =0;
                }           
                break;         
            
                
        }
    }
    
     	

    public override void showScreen()
    {
        base.showScreen();   
              
        // The avatar is looked up each time the screen is shown, and updateGirl, including each
        // call made from onButtonPress, uses this reference.
        customer = (GameItem_Avatar)gameSceneFacade.getGameItemReference("Avatar_Customer").Value.GameItem;
       
        updateGirl();
        
        // The carousel starts transparent and tweens to alpha 1 while moving to full screen.
        carouselGroup.currentAlpha = 0;
        carouselGroup.move(screenSize, tweenSpeed, 1f);
       
        doDisplayBack = true;
        doDisplaySubmit = true;
        showHud();
       
    }

    /// <summary>
    /// Visits all four slots in order. Only the current reel's item is given a random colour from
    /// AvatarFacade for that part. Each slot's selected item is then passed to customer.updatePart
    /// with its slot number.
    /// </summary>
    private void updateGirl()
    {
        for (int i = 0; i < 4; i ++)
        {        
            ApparelItem item = apparelFacade.apparelItems[i][bodyPartsID[i]];
            if (i == reelID)
            {
                item.Color = Facades<AvatarFacade>.Instance.getRandomColourForBodyPart(i);
                Debug.Log(item.materialLocation);
                Debug.Log(item.MeshName);
            }
            customer.updatePart(apparelFacade.apparelItems[i][bodyPartsID[i]], i);
        }
        // The body is rebuilt once, after all four parts are set, and the accessory is applied
        // last.
        customer.updateBody();
        customer.setHairAccessory(accessories[aID]);
    }

    public override void  hideScreen()
    {
        // hideComplete runs when the carousel tween ends. The background tweens to alpha 0 with no
        // callback.
        carouselGroup.move(screenSize, tweenSpeed, new DisplayObject.ReturnFunction(hideComplete), 0);
        background.move(screenSize, tweenSpeed, 0);
    }

    private void hideComplete()
    {
        base.hideScreen();
        // Only "Back" dispatches an event; otherwise the screen just hides.
        switch (navigation)
        {
            case "Back":
                dispatchEvent("Salon.showMainMenu");
                break;
           
        }
        
        
    }  
}
