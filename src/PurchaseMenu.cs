using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Purchase menu for store items.
/// </summary>
public class PurchaseMenu : ImageDisplayXYHorizontal
{
    // Convenience names.
    public const string REMOVE_ADS = "RemoveAds";
    /// <summary>
    /// These values are the keys for PlayerPrefs ("product_" + key), for textures under
    /// Resources/storekit, and for imageList.
    /// </summary>
    public const string ALL_BALLS_RAMPS = "AllBallsRamps";
    public const string HEARTS_5 = "5Hearts";
    public const string HEARTS_30 = "30Hearts";
    public const string HEARTS_150 = "150Hearts";

    // The singleton instance.
    static PurchaseMenu instance;

    // Button image to display for purchase button.
    public Texture2D btn;
    // Same for restore.
    public Texture2D restoreBtn;
    // Same for cancle button.
    public Texture2D cancelBtn;
    // Assets for instructions.
    public Texture2D instructions;

    // Do not display until initialized.
    public bool isInitialized = false;

    // Wait until restore is done to make sure we can't make another purchase.
    public bool isRestoring = false;

    // Stored list of products as SavePinkyProduct.
    List<SavePinkyProduct> productList;
    // A convenience list of images to that match the SavePinkyProducts.
    Dictionary<string, SavePinkyProduct> imageList;

    // Lets ops stop if product set already.
    public bool isMakingPurchase = false;

    // Whether the menu is shown.
    bool isEnabled = true;

    // The singleton property.
    public static PurchaseMenu Instance
    {
        set { instance = value; }
        get { return instance; }
    }

    // Controls game state menu.
    public new bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
            // Swipe input follows visibility, so a hidden menu does not take swipes.
            swipeCtrl.controlEnabled = value;
        }
    }

    // Externals can turn this on and off to block purchase access.
    public bool canMakePayments = true;

    // Product ids as known to the store.
    string[] skus = new string[] {
        "remove_ads",
        "all_balls_ramps",
        "5hearts",
        "30hearts",
        "150hearts"
    };

    // Called at the start of the run loop.
    public override void Awake()
    {
        // Set to singleton.
        instance = this;

        // The singleton is assigned before the base setup runs.
        base.Awake();
    }

    // Starts the IAP attempt.
    public void Start()
    {
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(publicKey);

        // Refresh display.
        UpdateImageList();
        UpdateImageView();
        // Tell children to do the same.
        ShieldMenu.Instance.UpdateImageList();
        // The child menus keep their own lists and must be refreshed separately.
        RampMenu.Instance.UpdateImageList();

        // Set swipe control area to menu.
        swipeCtrl.leftEdgeRectForClickSwitch.x = -256;
        swipeCtrl.rightEdgeRectForClickSwitch.x = 256;
        swipeCtrl.activeArea.width = Screen.width;
        // The area is centred on the menu origin. On a screen 1280 wide it spans x -640 to 640 and
        // y -90 to 90.
        swipeCtrl.activeArea.x = -(Screen.width * 0.5f);
        swipeCtrl.activeArea.y = -90;
        swipeCtrl.activeArea.height = 180;
        // Locate menu in center of viewport.
        matrixPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
        // Locate the dots below center.
        dotRelativeCenterPos.x = -88;

        // Start in the off position.
        IsEnabled = false;
    }

    // Callable method to query the store for the products.
    public void GetAndroidProducts()
    {
        // The store is queried with the Android ids. Results come back through callbacks.
        GoogleIAB.queryInventory(skus);
    }

    // Prepare display images and convenience list.
    void UpdateImageList()
    {
        // Rebuilt from scratch each time. UpdateImageView and GetProductIDFromIndex both walk this
        // dictionary in its enumeration order, so image i, swipe position i and product i refer to
        // the same entry.
        imageList = new Dictionary<string, SavePinkyProduct>();
        // Add available products as user purchases them.
        if (!PlayerPrefs.HasKey("product_" + REMOVE_ADS))
            imageList.Add(REMOVE_ADS, null);
        // Bought unlocks are stored under "product_" + key and drop out of the menu. After
        // RemoveAds is bought the list is AllBallsRamps, 5Hearts, 30Hearts and 150Hearts, which is
        // four images.
        if (!PlayerPrefs.HasKey("product_" + ALL_BALLS_RAMPS))
            imageList.Add(ALL_BALLS_RAMPS, null);
        // Always display hearts.
        imageList.Add(HEARTS_5, null);
        imageList.Add(HEARTS_30, null);
        imageList.Add(HEARTS_150, null);
    }

    // Refresh menu prices.
    public void UpdateImageView()
    {
        // Set the image set.
        img = new Texture2D[imageList.Count];
        int i = 0;
        foreach (KeyValuePair<string, SavePinkyProduct> pair in imageList)
        {
            // Resources.Load gives null for a missing asset, and that null becomes this slot.
            img[i] = Resources.Load("storekit/" + pair.Key) as Texture2D;
            ++i;
        }
    }

    public void SetProductList(List<SavePinkyProduct> _productList)
    {
        // Clear current list in case not everything came through.
        UpdateImageList();
        // UpdateImageList resets every value to null first, so a product the store did not return
        // stays null instead of keeping stale data.
        productList = _productList;

        // Apply product description to view.
        foreach (SavePinkyProduct p in productList)
        {
            // Find the flyout that matches the product.
            foreach (KeyValuePair<string, SavePinkyProduct> pair in imageList)
            {
                // Update with purchase information from Store.
                if(p.productIdentifier == pair.Key)
                    imageList[pair.Key] = p;
            }
        }

        // Build the view.
        UpdateImageView();
        // This is set only here, once a product list has been applied.
        isInitialized = true;
    }

    // Local value seeker.
    string GetProductIDFromIndex(int index)
    {
        int i = 0;
        foreach (KeyValuePair<string, SavePinkyProduct> pair in imageList)
        {
            // We found the same index.
            if (index == i)
                return pair.Key;

            ++i;
        }

        // Did not find an index match.
        return string.Empty;
    }

    // Called back from native code when a purchase succeeded.
    public void SetPurchaseWasGood(string productId)
    {
        // Make it matches, or we will miss it.
        productId = GetAppleIDFromAndroid(productId);
        UpdateViewWithProduct(productId);
    }

    // HACK: Records and displays in Apple format, but Android uses different codes.

    // Android uses different codes then apple.  We will keep apple and adjust android.
    public string GetAppleIDFromAndroid(string productId)
    {
        // Ids not listed are returned unchanged, and so is GetAndroidIDFromApple's input.
        switch (productId)
        {
            case "remove_ads":
                productId = REMOVE_ADS;
                break;
            case "all_balls_ramps":
                productId = ALL_BALLS_RAMPS;
                break;
            case "5hearts":
                productId = HEARTS_5;
                break;
            case "30hearts":
                productId = HEARTS_30;
                break;
            case "150hearts":
                productId = HEARTS_150;
                break;
        }

        return productId;
    }

    // Take an apple format and switch it to android.
    private string GetAndroidIDFromApple(string productId)
    {
        switch (productId)
        {
            case REMOVE_ADS:
                productId = "remove_ads";
                break;
            case ALL_BALLS_RAMPS:
                productId = "all_balls_ramps";
                break;
            case HEARTS_5:
                productId = "5hearts";
                break;
            case HEARTS_30:
                productId = "30hearts";
                break;
            case HEARTS_150:
                productId = "150hearts";
                break;
        }

        return productId;
    }

    // Record the purchase and refresh the flyouts.
    void UpdateViewWithProduct(string productIdentifier)
    {
        Debug.Log("GOOD TRANSACTION RECORD: " + productIdentifier);
        // For hard currency don't record the purchase.
        if (!productIdentifier.Contains("Hearts"))
          PlayerPrefs.SetString("product_" + productIdentifier, productIdentifier);
        // While in let's make the bubbs go away.
        if (productIdentifier.Contains(REMOVE_ADS))
            AdMobAndroid.destroyBanner();
      

        // This must run after the PlayerPrefs write above, so the item just bought is left out of
        // the rebuilt list.
        UpdateImageList();
        // Remove that purchased item.
        UpdateImageView();
        // Tell children to do the same.
        ShieldMenu.Instance.UpdateImageList();
        RampMenu.Instance.UpdateImageList();

        // Now we can allow another purchase.
        isMakingPurchase = false;
        // This also switches off swipe control through the setter.
        IsEnabled = false;
        // Tell the player of success.
        string productTitle = "Remove Ads";
        switch (productIdentifier)
        {
            case "RomveAds":
                productTitle = "Remove Ads";
                break;
            case ALL_BALLS_RAMPS:
                productTitle = "All Balls and Ramps";
                break;
            case HEARTS_5:
                productTitle = "5 Hearts";
                // Add hearts to heart manager.
                HeartManager.Instance.AddToHearts(5);
                break;
            case HEARTS_30:
                productTitle = "30 Hearts";
                HeartManager.Instance.AddToHearts(30);
                break;
            case HEARTS_150:
                productTitle = "150 Hearts";
                HeartManager.Instance.AddToHearts(150);
                break;
        }

        // Show the update in existing view.
        HeartBar.Instance.UpdateHeartCount();

        // Restore shows a thanks after the fact. Don't show it if restoring.
        if (!isRestoring)
            Dialog.Instance.SetMessageAndShow("Purchase Successful!", "Your purchase of  '" + productTitle + "' was successful.  Click 'ok' to continue", Dialog.DialogTypes.CONFIRM);
    }

    // An error occurred.
    public void SetPurchaseFailed(string error)
    {
        isMakingPurchase = false;
        IsEnabled = false;
        Dialog.Instance.SetMessageAndShow("Purchase Failed", error, Dialog.DialogTypes.CONFIRM);
    }

    // An error occurred.
    public void SetRestoreFailed(string error)
    {
        isRestoring = false;
        Dialog.Instance.SetMessageAndShow("Restore Failed", error, Dialog.DialogTypes.CONFIRM);
    }

    // Alert to finish restore only after some products have come through, or nothing will always be active.
    public void SetRestoreCompleted()
    {
        // The flag stays set for five seconds after completion, so per-item callbacks that arrive
        // late still skip the success dialog.
        StartCoroutine(ResetRestoreFlagAfterPause());
        Dialog.Instance.SetMessageAndShow("Restore Finished!", "Your past purchases have been restored.  Click 'ok' to continue", Dialog.DialogTypes.CONFIRM);
    }

    public IEnumerator ResetRestoreFlagAfterPause()
    {
        yield return new WaitForSeconds(5);
        isRestoring = false;
    }

    // Display for the user when requested.
    public override void OnGUI()
    {
        // Depth is reset even when the menu is hidden and returns early.
        GUI.depth = 1;

        // Only display when enabled.
        if (!IsEnabled)
            return;

        // We need to click in the flyout for menu interaction.
        GUI.depth = 10;

        // Draw the store image.
        GUI.DrawTexture(new Rect(Screen.width * 0.5f - instructions.width * 0.5f, Screen.height * 0.5f - (128 + instructions.height), instructions.width, instructions.height), instructions);

        // TIP: Get clicks first.
        if (GUI.Button(new Rect(Screen.width * 0.5f - cancelBtn.width * 0.5f, Screen.height * 0.5f - (95 + cancelBtn.height), cancelBtn.width, cancelBtn.height), cancelBtn, GameEngine.Instance.btnStyle))
        {
            Debug.Log("CANCEL");
            IsEnabled = false;
            SoundEngine.Instance.PlaySound(Sounds.UI);
            return;
        }

        // Draw any images that are overlaying those buttons when not expired.
        GUI.depth = 1;
        base.OnGUI();

        // Draw the controls below the image.
        GUI.depth = 10;

        // TIP: Get clicks first.
        if (GUI.Button(new Rect(dotRelativeCenterPos.x - img.Length * dot[0].width * 0.5f + btn.width * 0.5f, Mathf.Round(dotRelativeCenterPos.y - btn.height * 0.5f - 2), btn.width, btn.height), btn, GameEngine.Instance.btnStyle))
        {
            // The float swipe position is truncated to an index into imageList. An index past the
            // end gives an empty id.
            Debug.Log("OK SELECTED: " + GetProductIDFromIndex((int)swipeCtrl.currentValue.x));
            // This is cleared only by the success or failure callbacks.
            isMakingPurchase = true;
            Debug.Log("BUYING: " + GetAndroidIDFromApple(GetProductIDFromIndex((int)swipeCtrl.currentValue.x)));
            GoogleIAB.purchaseProduct(GetAndroidIDFromApple(GetProductIDFromIndex((int)swipeCtrl.currentValue.x)));
            SoundEngine.Instance.PlaySound(Sounds.UI);
        }
    }
}
