/*
 * Builds one scene's objects each time Engine.Load calls the registered builder. That happens
 * after the previous scene's unkept roots are destroyed and before the same frame's Awake pass,
 * and AddComponent calls no script method, so every field set here is in place before any script
 * runs. Obj creates each object and registers it under an optional parent at a local position. A
 * few small helpers add the colliders, invisible sprites, sliding popups, bars and child layouts
 * that several scenes share. Objects created inactive, or under an inactive parent, cannot be
 * reached by GameObject.Find, which Host's click and drag rely on, until they are shown.
 */
using UnityEngine;

/// <summary>
/// The four scenes by build index, blank (no art): just the objects the scripts look up or bind,
/// each named after the field that binds it, children in the order the scripts index them.
/// </summary>
public static class Scenes
{
    public static void MainMenu()
    {
        var menu = Obj("MainScript").AddComponent<MainMenu>();
        menu.StarParticles = Obj("StarParticles", active: false);
        menu.ExitMenu = Obj("ExitMenu", active: false);
        menu.Store_Panel = Popup("Store_Panel");
        // Each store item is an active child of the panel, so with the panel at y 10 the items and
        // their hidden ticks sit at (0, 10) too and travel with the panel.
        foreach (var item in new[] { "FemaleCharacter", "GirlTattoos", "BoyTattoos", "NoAds" })
        {
            Obj("Tick", Obj(item, menu.Store_Panel), active: false);
        }
        menu.Congrats_popup = Popup("Congrats_popup");
        Obj("StoreButtons").AddComponent<IAPModel>();
        Obj("IAPManager").AddComponent<IAPManager>();

        // The four promotion panels below are children of this root, so at a later scene load they
        // share its fate: Engine.Load removes only roots that are not kept, and a kept root takes
        // its children with it.
        var adsObject = Obj("RALNELOR");
        var remote = adsObject.AddComponent<RemoteAds>();
        remote.isCpOn = true;
        remote.isBannerOn = true;
        remote.LoadingPanel = Obj("LoadingPanel", adsObject, active: false);
        remote.CustomBanner = Obj("CustomBanner", adsObject, active: false);
        remote.CustomCP = Obj("CustomCP", adsObject, active: false);
        remote.CustomIcon = Obj("CustomIcon", adsObject, active: false);
        // RemoteAds is added before RALNELOR, and the frame's Awake pass goes object by object and
        // component by component in the order they were added, so RemoteAds wakes first.
        var ads = adsObject.AddComponent<RALNELOR>();
        ads.gPAppId = "app-id";
        ads.gPBannerID = "banner-id";
        ads.gPInterstitialID = "interstitial-id";
        ads.gPCrossPromoID = "cross-promo-id";
        ads.gPRewardedID = "rewarded-id";
        ads.bundleIdentifier = "com.example.tattoo";
        ads.gameAccount = GameAccount.NORBEVIO;
        ads.EnableCustomCP = true;
        ads.EnableCustomBanner = true;
        ads.EnableCustomIcon = true;

        var loading = Obj("Loading");
        loading.AddComponent<LoadingScript>();
        Obj("Bar", loading).transform.localScale = new Vector3(0, 1, 1);
        Obj("Badge").AddComponent<ItweenEffect>();
    }

    public static void CharacterSelection()
    {
        var selection = Obj("SelectionScript").AddComponent<CharacterSelection>();
        selection.StarParticles = Obj("StarParticles", active: false);
        selection.NextButton = Obj("NextButton", active: false);
        selection.Shadows = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Slots 0 to 3 stand at x -3, -1, 1 and 3 (2 * i - 3), and each shadow is a child at
            // its slot's own place.
            selection.Shadows[i] = Obj("Shadows" + i, Obj(i.ToString(), x: 2 * i - 3));
        }
        // GameObject.Find returns the first active object of that name in creation order. Here
        // that is the slot made in the loop above, unless a kept object created earlier has the
        // same name; the same holds for "3".
        selection.rev_Vdo = Obj("rev_Vdo", GameObject.Find("2"));
        selection.girl_Lock = Obj("girl_Lock", GameObject.Find("3"));
        selection.Congrats_popup = Popup("Congrats_popup", "FemaleUnlocked", "MaleUnlocked", "AdNotAvailable");
        selection.Back_popup = Obj("Back_popup", active: false);
    }

    public static void PartsSelection()
    {
        var parts = Obj("PartsScript").AddComponent<PartsSelection>();
        parts.Loading = Obj("Loading", active: false);
        parts.Back_popup = Obj("Back_popup", active: false);
        parts.StarPartsGirl = new[] { Obj("StarPartsGirl0", active: false), Obj("StarPartsGirl1", active: false) };
        parts.StarPartsBoy = new[] { Obj("StarPartsBoy0", active: false), Obj("StarPartsBoy1", active: false), Obj("StarPartsBoy2", active: false) };
        // One group a character: girls 0 and 3 (neck, arm), boys 1 (body, back, arm) and 2 (body, arm, back).
        parts.GirlsParts = Obj("GirlsParts");
        Group(parts.GirlsParts, "GirlsParts0", "0", "1");
        Group(parts.GirlsParts, "GirlsParts1", "0", "1");
        parts.BoysParts = Obj("BoysParts");
        // Child 1 of each boys group is its middle button: "4" in BoysParts0 and "6" in
        // BoysParts1. These two get a disabled tk2dButton and the rev_Vdo children below.
        var back = Group(parts.BoysParts, "BoysParts0", "2", "4", "3").transform.GetChild(1).gameObject;
        var arm = Group(parts.BoysParts, "BoysParts1", "5", "6", "7").transform.GetChild(1).gameObject;
        back.AddComponent<tk2dButton>().enabled = false;
        arm.AddComponent<tk2dButton>().enabled = false;
        parts.rev_Vdo_Back = Obj("rev_Vdo_Back", back);
        parts.rev_Vdo_Arm = Obj("rev_Vdo_Arm", arm);
        parts.NeckTick = Obj("NeckTick", active: false);
        parts.GirlArmTick = Obj("GirlArmTick", active: false);
        parts.NextButton = Obj("NextButton", active: false);
        parts.BodyTick = Obj("BodyTick", active: false);
        parts.ArmTick = Obj("ArmTick", active: false);
        parts.BodyBackTick = Obj("BodyBackTick", active: false);
        parts.Congrats_popup = Popup("Congrats_popup", "Message", "Unlocked", "AdNotAvailable");
    }

    /// <summary>
    /// The tools come in from x 7 (or wait at their rest places) and all meet on the skin at (0, 1);
    /// a part's five masks and end points stand in a row at y 0.
    /// </summary>
    public static void CleaningScene()
    {
        var main = Obj("TattooScript").AddComponent<CleaningMainScript>();
        main.NextCustButton = Obj("NextCustButton", active: false);
        main.NextBodyButton = Obj("NextBodyButton", active: false);
        main.StarPart = Obj("StarPart", active: false);
        main.PBar = Bar("PBar");
        main.BackBtn = Obj("BackBtn");
        main.MaskOBJ = Obj("MaskOBJ", active: false);
        main.GridBg = Obj("GridBg", active: false);
        main.GirlTattooGrid = Grid("GirlTattooGrid", "G_Content", out main.G_Content);
        main.BoyTattooGrid = Grid("BoyTattooGrid", "B_Content", out main.B_Content);
        main.CameraButton = Obj("CameraButton", active: false);
        main.frame = Obj("frame", active: false);
        main.GirlTattoos = Obj("GirlTattoos");
        main.BoyTattoos = Obj("BoyTattoos");
        // The tattoos are numbered from 1 to 20, not from 0, and all of them start hidden under
        // their holder.
        for (int n = 1; n <= 20; n++)
        {
            Obj("GirlTattoo" + n, main.GirlTattoos, active: false);
            Obj("BoyTattoo" + n, main.BoyTattoos, active: false);
        }
        main.Button = Obj("TattooDrawButton", active: false);
        main.Table = Obj("Table");
        main.Characters = Obj("Characters");
        // Parts 0 to 7 each get five masks and five end points at x -4, -2, 0, 2 and 4 (2 * k -
        // 4), a mask and an end point on each spot with overlapping 1-unit boxes. While a part is
        // hidden, FindGameObjectsWithTag skips its "Mask" and "Collider" children, because it
        // returns only objects active in the hierarchy. Every mask has the same name, so a lookup
        // by name reaches only the first active one.
        for (int part = 0; part < 8; part++)
        {
            var body = Obj("Part" + part, main.Characters, active: false);
            for (int k = 0; k < 5; k++)
            {
                Box(Obj("Mask", body, 2 * k - 4)).gameObject.tag = "Mask";
                Box(Obj("EndPoint", body, 2 * k - 4)).gameObject.tag = "Collider";
            }
        }
        main.Congrats_popup = Popup("Congrats_popup");
        main.Back_popup = Obj("Back_popup", active: false);
        main.Done_PopUp = Obj("Done_PopUp", active: false);

        // The machine starts hidden off the right edge at (7, -2.7). Its Tip child (child 0) gets
        // a box of its own, at the same spot because its local position is zero.
        var machine = Tool("TattooMachine", 7, -2.7f, false, "Tip");
        Box(machine.transform.GetChild(0).gameObject);
        var tattooMachine = machine.AddComponent<TattooMachine>();
        tattooMachine.MachinePointer = Obj("MachinePointer", active: false);
        tattooMachine.CameraButton = main.CameraButton;
        tattooMachine.Clone = Obj("Clone", active: false);
        tattooMachine.PBar = main.PBar;
        main.TattooMachine = machine;

        var pointer = Obj("CottonPointer", active: false);
        // This "Pbar" is a second bar, shared below by the tissue and the cotton. It differs from
        // main's "PBar" only in case, and name lookups compare exactly.
        var pbar = Bar("Pbar");
        // The foam sits where the tools meet, at (0, 1), active and boxed but at alpha 0; the
        // tissue and the spray bottle both hold this one object.
        var foam = Sprite(Box(Obj("SprayEffect", y: 1)).gameObject, 0);

        var tissue = Tool("Tissue", 7, -3.86f, false, "TissueFolded", "TissueOpen").AddComponent<TissueDrag>();
        tissue.transform.GetChild(1).gameObject.SetActive(false);
        tissue.TattooDrawButton = main.Button;
        tissue.Pbar = pbar;
        tissue.SprayPoint = foam;
        var spray = Tool("SprayBottel", 7, -3.69f, false, "Mist").AddComponent<SprayScript>();
        spray.transform.GetChild(0).gameObject.SetActive(false);
        spray.StarPart = main.StarPart;
        spray.Tissue = tissue.gameObject;
        // SprayPoint and InjectionPoint are hidden boxes at (0, 1), so GameObject.Find cannot
        // reach them until a script shows them.
        spray.SprayPoint = Box(Obj("SprayPoint", y: 1, active: false)).gameObject;
        spray.SprayEffect = foam;
        // This is set last because the tissue and the bottle refer to each other, so one of the
        // two links has to wait until both objects exist.
        tissue.SprayBottel = spray.gameObject;

        var injection = Tool("Injection", 7, -4, false, "Needle", "Plunger", "PlungerHead").AddComponent<InjectionScript>();
        injection.StarPart = main.StarPart;
        injection.SprayBottel = spray.gameObject;
        injection.InjectionPoint = Box(Obj("InjectionPoint", y: 1, active: false)).gameObject;

        // The cotton waits visible at its rest place (0, -4). With its own box disabled, Host.Drag
        // refuses to press it until something enables that box.
        var cottonObject = Tool("Cotton", 0, -4, true, "CottonTarget", "CottonStain");
        cottonObject.GetComponent<BoxCollider>().enabled = false;
        Box(cottonObject.transform.GetChild(0).gameObject).enabled = false;
        Sprite(cottonObject.transform.GetChild(1).gameObject, 0).SetActive(false);
        var cotton = cottonObject.AddComponent<CottonDrag>();
        cotton.StarPart = main.StarPart;
        cotton.Injection = injection.gameObject;
        cotton.CottonEffect = Sprite(Box(Obj("CottonEffect", y: 1)).gameObject, 0);
        cotton.Pbar = pbar;
        cotton.CottonPointer = pointer;

        // As built, the bottle is the only tool here that is both active and has an enabled box,
        // so it is the one Host.Drag can press when the scene opens.
        var bottle = Tool("PovidoneBottel", -2.18f, -3.73f, true, "Drops").AddComponent<PovidoneBottel>();
        bottle.transform.GetChild(0).gameObject.SetActive(false);
        bottle.CottonPointer = pointer;
        bottle.Cotton = cottonObject;
        bottle.PovidoneHint = Obj("PovidoneHint");
    }

    /// <summary>
    /// The position is local: a child's world position is its parent's plus this, so (x, y) is
    /// measured from the parent. The object joins the engine's object list as it is constructed, so
    /// it belongs to the scene being built.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name, active, parent);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static BoxCollider Box(GameObject g) => g.AddComponent<BoxCollider>();

    static GameObject Sprite(GameObject g, float alpha)
    {
        g.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
        return g;
    }

    /// <summary>A panel or popup that waits above the screen and slides down to show, with its
    /// messages as hidden children.</summary>
    static GameObject Popup(string name, params string[] messages)
    {
        // The panel starts at y 10, with moveTo holding it there. moveToNew is added disabled with
        // no target set, so once enabled it slides toward (0, 0). At 20 units a second and 1/60 s
        // a frame it moves 1/3 unit a frame, so the 10-unit drop takes about 30 frames, or half a
        // second.
        var popup = Obj(name, y: 10);
        popup.AddComponent<moveTo>().target = new Vector3(0, 10);
        var show = popup.AddComponent<moveToNew>();
        show.enabled = false;
        foreach (var message in messages) Obj(message, popup, active: false);
        return popup;
    }

    static GameObject Bar(string name)
    {
        var bar = Obj(name, active: false);
        Obj("Fill", bar).transform.localScale = new Vector3(1, 0, 1);
        return bar;
    }

    static GameObject Group(GameObject parent, string name, params string[] buttons)
    {
        // The group is hidden but its buttons are active, so GameObject.Find can reach them as
        // soon as the group is shown.
        var group = Obj(name, parent, active: false);
        foreach (var button in buttons) Obj(button, group);
        return group;
    }

    /// <summary>A tattoo grid off screen on the right: buttons 1 to 20, each with its icon and its
    /// lock (child 1); the first five are open.</summary>
    static GameObject Grid(string name, string contentName, out GameObject content)
    {
        var grid = Obj(name, x: 7, active: false);
        content = Obj(contentName, grid);
        for (int n = 1; n <= 20; n++)
        {
            var button = Obj(n.ToString(), content);
            button.AddComponent<tk2dUIItem>();
            Obj("Icon", button);
            Obj("Lock", button, active: n > 5);
        }
        return grid;
    }

    /// <summary>A tool that can be pressed (a box collider) and plays a sound, with its parts.</summary>
    static GameObject Tool(string name, float x, float y, bool active, params string[] parts)
    {
        // Every tool's own box starts enabled and its AudioSource disabled; the parts are active
        // children at the tool's own place.
        var tool = Obj(name, x: x, y: y, active: active);
        Box(tool);
        tool.AddComponent<AudioSource>().enabled = false;
        foreach (var part in parts) Obj(part, tool);
        return tool;
    }
}
