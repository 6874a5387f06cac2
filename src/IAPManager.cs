using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPManager: MonoBehaviour, IStoreListener {
    
    public bool isGameScene;
    public LevelUIManager myLevelUIManager;
    public ArmorSceneManager armoryManager;
    public AudioManagerScript audioManager;

    public Text[] gemsText, moneyText;
    public int[] gemsVals, moneyVals;
    public Text[] gemsReq, goldReq;
    public int[] gemReqVal, goldReqVal;
    public Text[] shopPriceText;

    public Text myDebugText;

    // Unity IAP objects
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private bool m_PurchaseInProgress = false;
    private int m_SelectedItemIndex = -1;

    public Button[] inAppButtons;
    private Selectable m_InteractableSelectable;
    private CrossPlatformValidator validator;

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        if (!isGameScene)
        {
            myDebugText.text += "On intialized , ";
        }

        // Overall Purchasing system, configured with products for this application.
        m_Controller = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        int i = 0;
        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString
                    }));
                moneyText[i].text = item.metadata.localizedPriceString;
                i++;
            }
        }

        // Populate the product menu now that we have Products
        if (m_Controller.products.all.Length > 0)
        {
            m_SelectedItemIndex = 0;
        }
        for (int g = 0; g < m_Controller.products.all.Length; g++)
        {
        }
    }

    /// <summary>
    /// This will be called when a purchase completes.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (!isGameScene)
        {
            myDebugText.text += "Process purchase , ";
        }
        
        for (int m = 0; m < inAppButtons.Length; m++)
        {
            inAppButtons[m].interactable = true;
        }
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);

        m_PurchaseInProgress = false;

        bool validPurchase = true;
#if UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX
        try
        {
            var result = validator.Validate(e.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
#endif

        if (!validPurchase)
        {
            return PurchaseProcessingResult.Complete;
        }

        int id = 0;

        if (String.Equals(e.purchasedProduct.definition.id, "smallgems", StringComparison.Ordinal))
        {
            myDebugText.text += "string equals and gems purchasing , ";
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            id = 1;
        }


        if (String.Equals(e.purchasedProduct.definition.id, "mediumgems", StringComparison.Ordinal))
        {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
            id = 2;
        }


        if (String.Equals(e.purchasedProduct.definition.id, "largegems", StringComparison.Ordinal))
        {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
            id = 3;
        }


        if (String.Equals(e.purchasedProduct.definition.id, "megagems", StringComparison.Ordinal))
        {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
            id = 4;
        }

        switch (id)
        {
            case 1:
                {
                    GemsPurchaseIAP(125);
                    break;
                }

            case 2:
                {
                    GemsPurchaseIAP(280);
                    break;
                }

            case 3:
                {
                    GemsPurchaseIAP(600);
                    break;
                }

            case 4:
                {
                    GemsPurchaseIAP(1200);
                    break;
                }

            default:
                {
                    Debug.Log("Invalid purchase type, not unlocking content");
                    break;
                }
        }

        if (!isGameScene)
        {
            myDebugText.text += "returning purchase complete , ";
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);

        for (int n = 0; n < inAppButtons.Length; n++)
        {
            inAppButtons[n].interactable = true;
        }
        m_PurchaseInProgress = false;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");

        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;

            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    public void Awake()
    {
        if (!isGameScene)
        {
            myDebugText.text += "On Awake , ";
        }
        var module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(module);

        builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        builder.AddProduct("smallgems", ProductType.Consumable, new IDs
        {
            {"com.example.legends.smallgems", AppleAppStore.Name},
            {"com.example.legends.smallgems", GooglePlay.Name}
        });
        builder.AddProduct("mediumgems", ProductType.Consumable, new IDs
        {
            {"com.example.legends.mediumgems", AppleAppStore.Name},
            {"com.example.legends.mediumgems", GooglePlay.Name}
        });
        builder.AddProduct("largegems", ProductType.Consumable, new IDs
        {
            {"com.example.legends.largegems", AppleAppStore.Name},
            {"com.example.legends.largegems", GooglePlay.Name}
        });
        builder.AddProduct("megagems", ProductType.Consumable, new IDs
        {
            {"com.example.legends.megagems", AppleAppStore.Name},
            {"com.example.legends.megagems", GooglePlay.Name}
        });


        // Write Amazon's JSON description of our products to storage when using Amazon's local sandbox.
        builder.Configure<IAmazonConfiguration>().WriteSandboxJSON(builder.products);

        validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);

        UnityPurchasing.Initialize(this, builder);

    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    public void BuySmallGems()
    {
        if (!isGameScene)
        {
            armoryManager.soundManager.PlayButtonSound();
        }
        else
        {
            audioManager.PlayButtonClickSound();
        }
        myDebugText.text += "On buy small gems , ";
        m_Controller.InitiatePurchase("smallgems");
        for (int k = 0; k < inAppButtons.Length; k++)
        {
            inAppButtons[k].interactable = false;
        }
    }

    public void BuyMediumGems()
    {
        if (!isGameScene)
        {
            armoryManager.soundManager.PlayButtonSound();
        }
        else
        {
            audioManager.PlayButtonClickSound();
        }
        m_Controller.InitiatePurchase("mediumgems");
        for (int k = 0; k < inAppButtons.Length; k++)
        {
            inAppButtons[k].interactable = false;
        }
    }

    public void BuyLargeGems()
    {
        if (!isGameScene)
        {
            armoryManager.soundManager.PlayButtonSound();
        }
        else
        {
            audioManager.PlayButtonClickSound();
        }
        m_Controller.InitiatePurchase("largegems");
        for (int k = 0; k < inAppButtons.Length; k++)
        {
            inAppButtons[k].interactable = false;
        }
    }

    public void BuyMegaGems()
    {
        if (!isGameScene)
        {
            armoryManager.soundManager.PlayButtonSound();
        }
        else
        {
            audioManager.PlayButtonClickSound();
        }
        m_Controller.InitiatePurchase("megagems");
        for (int k = 0; k < inAppButtons.Length; k++)
        {
            inAppButtons[k].interactable = false;
        }
    }
    // Use this for initialization
    void Start () {

        if (!isGameScene)
        {
            myDebugText.text += "On Start , ";
        }
        InitGemVals();
        InitMoneyVals();
	
	}

    void InitGemVals()
    {

        for (int m = 0; m < gemsVals.Length; m++)
        {
            gemsText[m].text = gemsVals[m].ToString();
            goldReq[m].text = goldReqVal[m].ToString() + " GOLD";
        }
    }


    void InitMoneyVals()
    {

        for (int m = 0; m < moneyVals.Length; m++)
        {
            gemsReq[m].text = gemReqVal[m].ToString() + " GEMS";
        }
    }

    public void GemsPurchase(int val)
    {
        int totGems = PlayerPrefs.GetInt("TotalGems");
        totGems += gemReqVal[val];
        PlayerPrefs.SetInt("TotalGems", totGems);
        armoryManager.totGems.text = PlayerPrefs.GetInt("TotalGems").ToString();

    }
    public void GemsPurchaseIAP(int val)
    {
        if (!isGameScene)
        {
            myDebugText.text += "inside gems purchase fn , ";
        }
        

        int totGems = PlayerPrefs.GetInt("TotalGems");
        totGems += val;
        PlayerPrefs.SetInt("TotalGems", totGems);


        if (!isGameScene)
        {
            armoryManager.totGems.text = PlayerPrefs.GetInt("TotalGems").ToString();
        }
        else
        {
           myLevelUIManager.inApptextGems.text = PlayerPrefs.GetInt("TotalGems").ToString();
            myLevelUIManager.OnClickCloseInAppPanel();
            myLevelUIManager.panelPurchaseGemWarnig.gameObject.SetActive(false);
        }
    }

    public void GoldPurchase(int val)
    {
        armoryManager.soundManager.PlayButtonSound();

        int totGoldCoins = PlayerPrefs.GetInt("TotalCoins");
        int totGems = PlayerPrefs.GetInt("TotalGems");

        if (totGems >= gemsVals[val])
        {

            totGems -= gemsVals[val];
            totGoldCoins += goldReqVal[val];

            PlayerPrefs.SetInt("TotalCoins", totGoldCoins);
            PlayerPrefs.SetInt("TotalGems", totGems);
            armoryManager.totCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            armoryManager.totGems.text = PlayerPrefs.GetInt("TotalGems").ToString();
        }
    }



}
