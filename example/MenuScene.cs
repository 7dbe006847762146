/*
 * Builds the menu scene entirely in code. Load creates each object with its components and parents
 * it under the canvas, a screen or a root. It then writes the inspector fields through Set, which
 * finds each field by name with reflection. The UI, Text, Button and Screen helpers all go through
 * UI, so every object gets a RectTransform and keeps its local placement under its parent. Order
 * matters: a value must exist before Set assigns it, and the inactive Prefabs root at the end
 * holds the templates handed to the screens.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene in code, as Unity would load it: its objects, their components and the
/// inspector data. Sprites are blank placeholders.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Siblings follow creation order, and Player's searches take the first match in that order, so
    /// moving a creation can change which same-named object a click or a description finds.
    /// </summary>
    public static void Load()
    {
        Host.NewScene();
        Application.productName = "Menu";
        Application.identifier = "com.example.menu";

        // First in the scene, so that its defaults are written before the others wake.
        new GameObject("PlayButton", typeof(AudioSource), typeof(GameConfiguration));
        // Player.Describe finds the camera by this tag and prints "(camera muted)" from this
        // AudioSource's mute flag, so both the tag and the AudioSource must stay.
        new GameObject("Main Camera", typeof(AudioSource)).tag = "MainCamera";
        // IntegrationManager's Awake records it as the singleton; until then Instance finds it by
        // searching the scene.
        new GameObject("Managers", typeof(IntegrationManager), typeof(GameStoreManager));

        GameObject canvas = UI("Canvas", null, typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
        Transform header = UI("Header", canvas.transform).transform;
        // Header buttons get no label; their CashValue and GoldValue texts are added under them
        // when UIManager is set, so Player.Label shows each value as the button's text.
        Button cash = Button("CashHeader", header, null);
        Button gold = Button("GoldHeader", header, null);

        // MainMenu is the only screen Screen leaves visible; every other type starts hidden, faded
        // out and not blocking raycasts.
        UIScreen mainMenu = Screen("MainMenu", canvas, UIScreenType.MainMenu, false);
        Transform menu = mainMenu.transform;
        Set(mainMenu.gameObject.AddComponent<UIMain>(),
            "btn_NoAds", Button("NoAds", menu, "Remove Ads"),
            "btn_PrivacyPolicy", Button("PrivacyPolicy", menu, "Privacy Policy"),
            "btn_MoreGames", Button("MoreGames", menu, "More Games"),
            "btn_RateUs", Button("RateUs", menu, "Rate Us"),
            "btn_Setting", Button("Settings", menu, "Settings"),
            "btn_DailyBonus", Button("DailyBonus", menu, "Daily Bonus"),
            "btn_FreeCash", Button("FreeCash", menu, "Free Cash"),
            "btn_Exit", Button("Exit", menu, "Exit"),
            "btn_Play", Button("Play", menu, "Play"),
            "link_PrivacyPolicy", "https://example.com/privacy",
            "link_MoreGames", "https://example.com/games");
        // The Shop button goes into UIScreen's navigation list, paired with the Store screen,
        // instead of into a UIMain field.
        mainMenu.ButtonToScreenList.Add(new NavigationPair { button = Button("Shop", menu, "Shop"), screen = UIScreenType.Store });

        UIScreen settings = Screen("Settings", canvas, UIScreenType.Settings, false);
        // The Settings screen has no back button, so the slider is its first child and the first
        // line Player.Describe prints for it.
        Slider sensitivity = UI("Sensitivity", settings.transform, typeof(Slider)).GetComponent<Slider>();
        Set(settings.gameObject.AddComponent<UISetting>(),
            "btn_Sound", Button("Sound", settings.transform, null),
            "btn_Done", Button("Done", settings.transform, "Done"),
            "slider_Sensitivity", sensitivity,
            "spr_On", new Sprite("sound on"),
            "spr_Off", new Sprite("sound off"));

        UIScreen levelSelection = Screen("LevelSelection", canvas, UIScreenType.LevelSelection, true);
        Set(levelSelection.gameObject.AddComponent<UILevelSelection>(),
            "levels", new[] { 1, 2, 3 }.Select(i => new LevelItem { lvl_name = "Level " + i, lvl_Index = i, lvl_Image = new Sprite("level") }).ToArray(),
            "pnl_LevelShowCase", UI("Levels", levelSelection.transform).transform,
            "btn_Next", Button("Next", levelSelection.transform, "Next"));

        UIScreen weaponSelection = Screen("WeaponSelection", canvas, UIScreenType.WeaponSelection, true);
        Transform weaponPanel = weaponSelection.transform;
        // Its fields are written in three Set calls: the price text must be parented under the
        // Select button first, and the weapons list waits for the showcase turntable.
        WeaponStore weaponStore = weaponSelection.gameObject.AddComponent<WeaponStore>();
        Set(weaponStore,
            "pnl_WeaponShowCase", UI("Weapons", weaponPanel).transform,
            "spr_Cash", new Sprite("cash"),
            "spr_Gold", new Sprite("gold"),
            "txt_WeaponName", Text("Name", weaponPanel, ""),
            "txt_WeaponDamage", Text("Damage", weaponPanel, ""),
            "txt_WeaponClip", Text("Clip", weaponPanel, ""),
            "txt_WeaponRange", Text("Range", weaponPanel, ""));
        // No label, so the Price text below is its only text and Player.Label shows that text on
        // the button.
        Button select = Button("Select", weaponPanel, null);
        Set(weaponStore,
            "btn_SelectWeapon", select,
            "txt_WeaponPrice", Text("Price", select.transform, ""),
            "img_WeaponPriceIcon", UI("PriceIcon", weaponPanel, typeof(Image)).GetComponent<Image>(),
            "btn_Next", Button("Next", weaponPanel, "Next"));

        UIScreen loading = Screen("Loading", canvas, UIScreenType.Loading, false);
        Image bar = UI("Bar", loading.transform, typeof(Image)).GetComponent<Image>();
        // With no sprite, Player.Describe prints this bar as "filled 0.00" until fillAmount rises.
        bar.fillAmount = 0;
        Set(loading.gameObject.AddComponent<UILoading>(), "img_Loading", bar);

        UIScreen store = Screen("Store", canvas, UIScreenType.Store, true);
        UIStore uiStore = store.gameObject.AddComponent<UIStore>();
        // btn_Back reuses the Back button Screen made because hasBack is true; with false it would
        // be null.
        Set(uiStore,
            "parent_MainCategory", UI("Tabs", store.transform).transform,
            "parent_SubCategory", UI("Packs", store.transform).transform,
            "btn_Back", store.backButton,
            "mainCategories", new[]
            {
                Category("Cash", Pack("Cash Pack", PurchaseType.Gold, 5, 1000, "dollars", null), Pack("Cash Chest", PurchaseType.IAP, 0, 10000, "dollars", "cash_chest")),
                Category("Gold", Pack("Gold Pack", PurchaseType.Cash, 200, 20, "gold", null), Pack("Gold Chest", PurchaseType.IAP, 0, 500, "gold", "gold_chest"))
            });

        // The popup's backdrop comes before the weapon showcase, so UIManager finds it first.
        UI("Backdrop", canvas.transform, typeof(FadeInOut)).GetComponent<CanvasGroup>().alpha = 0;
        // Starts closed: alpha 0 keeps Player.IsPopupOpen false, scale 0 hides it, and its slide
        // controller stays disabled until something enables it.
        GameObject popup = UI("Popup", canvas.transform, typeof(CanvasGroup), typeof(AudioSource), typeof(UIElementAnimationController), typeof(UIPopup));
        popup.GetComponent<CanvasGroup>().alpha = 0;
        popup.transform.localScale = new Vector3(0, 0, 0);
        popup.GetComponent<UIElementAnimationController>().enabled = false;
        Text("Title", popup.transform, "");
        Text("Description", popup.transform, "");
        Transform buttons = UI("Buttons", popup.transform).transform;
        // An empty label still adds a Text child, but because the text is empty, Player.Label
        // falls back to the names Button1 and Button2.
        Button("Button1", buttons, "");
        Button("Button2", buttons, "");

        // Placed outside the canvas, so Player's canvas searches never reach it; Player.Describe
        // finds it by name instead.
        GameObject showcase = new GameObject("WeaponShowcase", typeof(FadeInOut));
        showcase.GetComponent<CanvasGroup>().alpha = 0;
        // The turntable must stay the showcase's first child, since Player.Describe reads it with
        // GetChild(0) and lists the active models under it.
        GameObject turntable = new GameObject("Turntable", typeof(Rotate));
        turntable.transform.SetParent(showcase.transform, false);
        Rotate rotate = turntable.GetComponent<Rotate>();
        rotate.axis = Rotate.Axis.Y_axis;
        rotate.speed = 2;

        // Added after the screens, backdrop, popup and showcase exist, so every value passed here
        // is already built.
        Set(canvas.AddComponent<UIManager>(),
            "btn_Cash", cash,
            "btn_Gold", gold,
            "txt_CashValue", Text("CashValue", cash.transform, ""),
            "txt_GoldValue", Text("GoldValue", gold.transform, ""),
            "weaponShowCase", showcase,
            "wsFade", showcase.GetComponent<FadeInOut>());

        // Written only now because Weapon parents each model under the turntable. Pistol is index
        // 0, free and not purchasable; Rifle costs 300 cash and Sniper 25 gold.
        Set(weaponStore, "weapons", new[]
        {
            Weapon("Pistol", 0, false, PurchaseType.Cash, 0, 20, 12, 50, turntable),
            Weapon("Rifle", 1, true, PurchaseType.Cash, 300, 35, 30, 120, turntable),
            Weapon("Sniper", 2, true, PurchaseType.Gold, 25, 90, 5, 400, turntable)
        });

        // An inactive root outside the canvas: the templates below stay hidden, and Player never
        // finds their buttons.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        GameObject levelItem = UI("LevelItem", prefabs, typeof(Image), typeof(Button), typeof(ItemGameLevel));
        Set(levelItem.GetComponent<ItemGameLevel>(),
            "btn_Level", levelItem.GetComponent<Button>(),
            "img_Icon", levelItem.GetComponent<Image>(),
            "txt_LevelName", Text("Name", levelItem.transform, ""),
            "img_Selected", UI("Selected", levelItem.transform, typeof(Image)).GetComponent<Image>());
        // The level screen gets the template's ItemGameLevel component, unlike the weapon store,
        // which gets the WeaponItem's GameObject.
        Set(levelSelection.GetComponent<UILevelSelection>(), "item_Level", levelItem.GetComponent<ItemGameLevel>());

        GameObject weaponItem = UI("WeaponItem", prefabs, typeof(Image), typeof(Button), typeof(WeaponItem));
        Set(weaponItem.GetComponent<WeaponItem>(),
            "img_Weapon", weaponItem.GetComponent<Image>(),
            "btn_weapon", weaponItem.GetComponent<Button>(),
            "pnl_Locked", UI("Locked", weaponItem.transform, typeof(Image)).transform,
            "pnl_Selected", UI("Selected", weaponItem.transform, typeof(Image)).transform);
        Set(weaponStore, "itemWeapon", weaponItem);

        GameObject tab = UI("CategoryTab", prefabs, typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(CategoryItem));
        tab.GetComponent<CategoryItem>().btn_Category = tab.GetComponent<Button>();
        Set(tab.GetComponent<CategoryItem>(), "txt_CategoryName", Text("Name", tab.transform, ""));

        GameObject packItem = UI("PackItem", prefabs, typeof(Image), typeof(Button), typeof(UIStoreSubCategory));
        Set(packItem.GetComponent<UIStoreSubCategory>(),
            "txt_Tittle", Text("Title", packItem.transform, ""),
            "spr_Image", packItem.GetComponent<Image>(),
            "txt_Description", Text("Description", packItem.transform, ""),
            "txt_Price", Text("Price", packItem.transform, ""),
            "btn_Category", packItem.GetComponent<Button>());

        Set(uiStore,
            "item_MainCategory", tab,
            "item_SubCategory", packItem,
            "pnl_SubCategory", UI("PackPanel", prefabs));
    }

    private static GameObject UI(string name, Transform parent, params Type[] types)
    {
        // RectTransform leads the type list, so every UI object has one whatever types are passed;
        // with none, it holds only that.
        GameObject gameObject = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        // false keeps the local position, rotation and scale rather than the world placement; a
        // null parent leaves the object at the scene root, as with the canvas.
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    private static Text Text(string name, Transform parent, string text)
    {
        Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button with an Image; with a label, a Text child shows it.
    /// </summary>
    private static Button Button(string name, Transform parent, string label)
    {
        Button button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // Only null skips the label; an empty string still makes a Text child.
        if (label != null)
        {
            Text("Label", button.transform, label);
        }
        return button;
    }

    private static UIScreen Screen(string name, GameObject canvas, UIScreenType type, bool hasBack)
    {
        UIScreen screen = UI(name, canvas.transform, typeof(UIScreen)).GetComponent<UIScreen>();
        screen.screenID = type;
        if (hasBack)
        {
            screen.backButton = Button("Back", screen.transform, "Back");
        }
        // Hiding takes three settings: isVisible, which Player.Describe uses to pick the shown
        // screen, and alpha 0 and no raycast blocking, which Player.IsClickable checks.
        if (type != UIScreenType.MainMenu)
        {
            screen.isVisible = false;
            screen.GetComponent<CanvasGroup>().alpha = 0;
            screen.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        return screen;
    }

    private static StoreCategory Category(string name, params SubCategoryAttributes[] packs)
    {
        // Every category is marked as having subcategories, with shared tab sprites and an icon
        // sprite named after the category.
        return new StoreCategory
        {
            category = name,
            sprSelected = new Sprite("tab selected"),
            sprUnSelected = new Sprite("tab"),
            sprCategoryIcon = new Sprite(name),
            haveSubCategories = true,
            subCategories = packs
        };
    }

    private static SubCategoryAttributes Pack(string name, PurchaseType type, int price, int quantity, string key, string sku)
    {
        // isIAP follows whether an SKU was given: Cash Chest with cash_chest is IAP, and Cash Pack
        // with null is not. Every pack carries the same $0.99 IAP price string.
        return new SubCategoryAttributes
        {
            itemName = name,
            purchaseType = type,
            itemPrice = price,
            itemQuantity = quantity,
            itemKey = key,
            itemSprite = new Sprite(name),
            iAP = new IAPAttributes { isIAP = sku != null, itemSKU = sku, itemIAPPrice = "$0.99" }
        };
    }

    private static Weapon Weapon(string name, int index, bool purchaseable, PurchaseType type, int price, int damage, int clip, int range, GameObject turntable)
    {
        // Each call adds a new model as a child of the given turntable, and the returned Weapon
        // refers to it.
        GameObject model = new GameObject(name);
        model.transform.SetParent(turntable.transform, false);
        // Every weapon gets isIAP true and an SKU of weapon_ plus its lowercase name, e.g.
        // weapon_rifle, whatever its purchaseType.
        return new Weapon
        {
            weaponName = name,
            weaponObj = model,
            weaponIcon = new Sprite(name),
            weaponDamage = damage,
            weaponClipSize = clip,
            weaponRange = range,
            weaponIndex = index,
            isWeaponPurchaseable = purchaseable,
            purchasingAttributes = new WeaponPurchaseable
            {
                purchaseType = type,
                weaponPrice = price,
                iAP = new IAPAttributes { isIAP = true, itemSKU = "weapon_" + name.ToLower(), itemIAPPrice = "$1.99" }
            }
        };
    }

    /// <summary>
    /// Sets fields by name, the private [SerializeField] ones too, as the scene's saved values.
    /// </summary>
    private static void Set(object target, params object[] fieldsAndValues)
    {
        // Reads the arguments as name/value pairs, names at even indexes; an odd count makes the
        // last name read past the end and throw IndexOutOfRangeException.
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            // GetField searches the runtime type but does not return private fields declared in a
            // base class. An unknown name gives null, so SetValue throws NullReferenceException,
            // and a value of the wrong type makes SetValue throw ArgumentException.
            target.GetType().GetField((string)fieldsAndValues[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, fieldsAndValues[i + 1]);
        }
    }
}
