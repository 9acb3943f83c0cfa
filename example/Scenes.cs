// The host's part: builds each scene in code as Unity would load it from its scene file, with blank
// placeholders for art and sound, and sets the serialized fields as the inspector does.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Register fills these once through MakeAssets; every scene builder then reads the same
    /// instances, so each load of World hands out the same potion, damageNumber prefab and troop
    /// prefabs rather than new copies.
    /// </summary>
    private static AudioClip worldMusic, fightMusic, tick, voice;
    private static Font font;
    private static CharacterProfile marta, pablo;
    private static DialogueBase martaDialog, pabloDialog, talkStart, talkFinish, transportStart, transportFinish;
    private static CutsceneBase cutscene;
    private static Item potion, sword, fang;
    private static GameObject damageNumber, burst, hurt, questSlot, rewardItem, questHolder, enemyPrefab;
    private static GameObject[] playerTroops, enemyTroops;

    /// <summary>
    /// MakeAssets runs before any builder is handed to Host, so whenever a builder is called the
    /// shared fields it reads are already set. The registered names must match the scene strings
    /// used below: Cutscene and Settings by the menu entries, World by the cutscene, battle buttons
    /// and BattleLevelChanger, MainScene and World by the exits, and Battle by CollisionWithPlayer.
    /// </summary>
    public static void Register()
    {
        MakeAssets();
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Settings", Settings);
        Host.RegisterScene("Cutscene", Cutscene);
        Host.RegisterScene("World", World);
        Host.RegisterScene("MainScene", MainScene);
        Host.RegisterScene("Battle", Battle);
    }

    private static void MakeAssets()
    {
        worldMusic = new AudioClip("worldMusic", 60);
        fightMusic = new AudioClip("fight_1", 60);
        tick = new AudioClip("tick", 0.1f);
        voice = new AudioClip("voz", 0.05f);
        font = new Font("Arial");

        marta = Profile("Marta");
        pablo = Profile("Pablo");
        martaDialog = Dialogue(marta, "¡Hola, viajero! Tengo trabajo para ti.");
        pabloDialog = Dialogue(pablo, "Buenos días. Hace un tiempo estupendo.");
        talkStart = Dialogue(marta, "Ve a ver al viejo Pablo, junto al pozo.");
        talkFinish = Dialogue(pablo, "Así que te envía Marta. Gracias por venir.");
        transportStart = Dialogue(marta, "Lleva este paquete al granero del este.");
        transportFinish = Dialogue(marta, "¡El paquete ha llegado a tiempo!");

        cutscene = ScriptableObject.CreateInstance<CutsceneBase>();
        cutscene.cutscene = new[]
        {
            Page("Hace mucho tiempo, la aldea vivía en paz."),
            Page("Un día, los lobos bajaron del monte."),
            Page("Y un viajero llegó por el camino."),
        };

        potion = ItemAsset("Poción");
        sword = ItemAsset("Espada corta");
        fang = ItemAsset("Colmillo de lobo");

        // Host.Prefab takes a factory, so this object is built by the lambda rather than here. The
        // Text passed as damageText is added before DamageNumber, because arguments are evaluated
        // before Add runs.
        damageNumber = Host.Prefab(() =>
        {
            GameObject go = Obj("NumeroDano");
            Add<DamageNumber>(go, "damageText", go.AddComponent<Text>(), "speed", 1f);
            go.AddComponent<DestroyAfterTime>().timeToDestroy = 1;
            return go;
        });
        burst = Effect("Destello");
        hurt = Effect("Golpe");
        // A quest log entry: a Button and a QuestSlot whose myTitle is the Text on the same
        // object.
        questSlot = Host.Prefab(() =>
        {
            GameObject go = Ui("Mision", null);
            go.AddComponent<Button>();
            Add<QuestSlot>(go, "myTitle", go.AddComponent<Text>());
            return go;
        });
        rewardItem = Host.Prefab(() =>
        {
            GameObject go = Ui("Recompensa", null);
            Add<QuestReward>(go, "image", go.AddComponent<Image>(), "title", go.AddComponent<Text>());
            return go;
        });
        // The holder's startButton is its own object, which also carries the Button and the
        // QuestStartButton.
        questHolder = Host.Prefab(() =>
        {
            GameObject go = Ui("Oferta", null);
            go.AddComponent<Button>();
            go.AddComponent<QuestStartButton>();
            Add<QuestHolder>(go, "questText", go.AddComponent<Text>()).startButton = go;
            return go;
        });

        // Troop takes name, health, damage, agility and fury in that order, so Arqueros get health
        // 0.2, damage 2, agility 3 and fury 1. Each side has three troops, one for each of the
        // three battle slots per side.
        playerTroops = new[]
        {
            Troop("Lanceros", 0.5f, 1f, 1f, 1f),
            Troop("Espadachines", 0.3f, 1.5f, 2f, 1f),
            Troop("Arqueros", 0.2f, 2f, 3f, 1f),
        };
        enemyTroops = new[]
        {
            Troop("Lobo gris", 1f, 1f, 1f, 1f),
            Troop("Lobo pardo", 1f, 1f, 2f, 1f),
            Troop("Lobo negro", 1f, 1f, 3f, 1f),
        };
        // Spawned wolves come from the same Enemy builder as the wolf placed in World, so they
        // share its health, loot and Battle transition.
        enemyPrefab = Host.Prefab(() => Enemy("Lobo", 0, 0));
    }

    private static void Menu()
    {
        // The changer's Animator has two 1-second clips: FadeIn carries OnFadeStart in the third
        // argument and FadeOut carries OnFadeComplete in the fourth. FadeIn is the default, and
        // the FadeOut parameter chooses the clip: true leads to FadeOut, false back to FadeIn.
        GameObject changer = Obj("LevelChanger");
        Animator fade = changer.AddComponent<Animator>();
        fade.AddClip("FadeIn", 1, "OnFadeStart", null);
        fade.AddClip("FadeOut", 1, null, "OnFadeComplete");
        fade.SetDefaultClip("FadeIn");
        fade.AddTransition("FadeOut", true, "FadeOut");
        fade.AddTransition("FadeOut", false, "FadeIn");
        changer.AddComponent<LevelChanger>().animator = fade;
        changer.AddComponent<DontDestroySFX>();

        GameObject save = Obj("SaveManager");
        save.AddComponent<SaveManager>();
        save.AddComponent<DontDestroySFX>();

        // Only this DontDestroySFX gets isSFXManager set to true; the changer and the save manager
        // carry the component without it.
        GameObject sfx = Obj("SFXManager");
        Add<DontDestroySFX>(sfx, "isSFXManager", true);
        sfx.AddComponent<SFXManager>();
        // Three AudioSource children named after their clips, in this order: worldMusic, fight_1
        // and tick. The two music clips loop and tick does not.
        Sound(sfx, worldMusic, true);
        Sound(sfx, fightMusic, true);
        Sound(sfx, tick, false);

        GameObject menu = Ui("MenuPrincipal", null);
        MenuButtonController controller = menu.AddComponent<MenuButtonController>();
        // Two entries follow, Jugar and Opciones, and maxVerticalIndex is 1.
        controller.maxVerticalIndex = 1;
        MenuEntry(menu, controller, "Jugar", "Cutscene");
        MenuEntry(menu, controller, "Opciones", "Settings");
    }

    private static void Settings()
    {
        GameObject root = Ui("Opciones", null);
        // The volume runs from 0 to 1 and starts at 1. The quality options keep this order, so
        // Game's "set Calidad Alta" finds "Alta" at index 3. A text that is not in the list gives
        // FindIndex -1. The resolution dropdown gets no options here.
        Slider volume = SliderObject("Volumen", root, 0, 1, 1);
        TMP_Dropdown quality = Ui("Calidad", root).AddComponent<TMP_Dropdown>();
        quality.AddOptions(new List<string> { "Muy baja", "Baja", "Media", "Alta", "Muy alta", "Ultra" });
        Toggle fullScreen = Ui("PantallaCompleta", root).AddComponent<Toggle>();
        fullScreen.isOn = true;
        TMP_Dropdown resolution = Ui("Resolucion", root).AddComponent<TMP_Dropdown>();
        Add<SettingsManager>(root, "volumeSlider", volume, "qualityDropdown", quality,
            "fullScreenToggle", fullScreen, "resolutionDropdown", resolution);
        // The click handlers look up SettingsManager.MyInstance when clicked instead of capturing
        // the manager added just above.
        ButtonObject("Aplicar", root, () => SettingsManager.MyInstance.SetSettings());
        ButtonObject("Volver", root, () => SettingsManager.MyInstance.Return());
    }

    private static void Cutscene()
    {
        GameObject root = Ui("Cinematica", null);
        // The manager gets the shared three-page cutscene, an empty label and an image, and World
        // as the scene that follows it.
        Add<CutsceneManager>(root, "cutsceneText", Label("TextoCinematica", root, ""),
            "cutsceneImage", Ui("ImagenCinematica", root).AddComponent<Image>(), "cutscene", cutscene, "nextSceneName", "World");
    }

    private static void World()
    {
        // Canvas must come first: the flower step below reads the OldQuestManager that Canvas
        // adds, and that GetComponent would find nothing without it.
        GameObject canvas = Canvas();

        GameObject data = Obj("DataStore");
        data.tag = "DataStore";
        data.AddComponent<DataStore>();
        data.AddComponent<CollectibleItemSet>();
        data.AddComponent<DontDestroyOnLoad>();

        // The camera sits at z -10, behind the z 0 plane where Obj places everything. Like the
        // canvas and the DataStore, it carries DontDestroyOnLoad.
        GameObject camera = Obj("Camara", null, 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        camera.AddComponent<DontDestroyOnLoad>();

        GameObject player = Player();
        follow.followTarget = player;

        // The companion has no collider or Rigidbody, only Animator, FollowPlayer and
        // PlayerMovement.
        GameObject companion = Obj("Companero");
        companion.AddComponent<Animator>();
        companion.AddComponent<FollowPlayer>();
        companion.AddComponent<PlayerMovement>();

        // The quest object starts inactive. Its NPCNameToTalk, "Pablo", is the same string as the
        // object name given to Pablo's villager below. Add returns the component, which lets
        // finishDialogue be assigned directly.
        GameObject talkQuest = Obj("MisionHablar");
        talkQuest.SetActive(false);
        Add<TalkQuest>(talkQuest, "title", "Habla con Pablo", "titleInfo", "Un recado sencillo",
            "description", "Marta quiere que hables con el viejo Pablo.", "startDialogue", talkStart, "exp", 30,
            "rewardItems", new[] { potion }, "lvl", 1, "NPCNameToTalk", "Pablo").finishDialogue = talkFinish;

        // The barn trigger is made before the transport quest because that quest's endTrigger
        // needs it. The trigger's own quest field is filled after the quest exists, which breaks
        // the circle.
        GameObject barn = Obj("Granero", null, 10, -4);
        barn.SetActive(false);
        Box(barn, 1.5f, 1.5f, true);
        QuestTrigger trigger = barn.AddComponent<QuestTrigger>();

        GameObject transportQuest = Obj("MisionLlevar");
        transportQuest.SetActive(false);
        Add<TransportQuest>(transportQuest, "title", "El paquete", "titleInfo", "Un encargo urgente",
            "description", "Lleva el paquete de Marta al granero del este.", "startDialogue", transportStart, "exp", 60,
            "rewardItems", new[] { sword }, "lvl", 2, "endTrigger", trigger).finishDialogue = transportFinish;
        Host.Set(trigger, "quest", transportQuest.GetComponent<Quest>());
        Obj("PruebaMisiones").AddComponent<TestScript>().quest = talkQuest.GetComponent<Quest>();

        // The zone has the same centre as Marta at (3, 3) and spans 6 by 4. Its collider becomes
        // her NPCZone. Marta offers the talk quest first and then the transport quest.
        GameObject zone = Obj("ZonaMarta", null, 3, 3);
        Box(zone, 6, 4, true);
        GameObject martaNpc = Villager("Marta", 3, 3, martaDialog, marta, new List<GameObject> { talkQuest, transportQuest });
        martaNpc.GetComponent<NPCMovement>().NPCZone = zone.GetComponent<BoxCollider2D>();
        // Pablo has no quests and canMove set to false, so his NPCMovement stays switched off for
        // moving.
        Villager("Pablo", -3, 3, pabloDialog, pablo, new List<GameObject>()).GetComponent<NPCMovement>().canMove = false;

        Enemy("Lobo", -14, 0);

        // The flower's questID 1 and itemName FlorAzul are the id and itemNeeded of the Pickup
        // quest that Canvas builds. The flower goes into the OldQuestManager's items list and
        // starts inactive.
        GameObject flower = Obj("FlorAzul", null, 5, -4);
        flower.SetActive(false);
        Box(flower, 1, 1, true);
        QuestItem item = flower.AddComponent<QuestItem>();
        item.questID = 1;
        item.itemName = "FlorAzul";
        flower.AddComponent<UniqueID>();
        OldQuestManager oldQuests = canvas.GetComponent<OldQuestManager>();
        oldQuests.items = new List<GameObject> { flower };

        // The exit's target place, EntradaOeste, is the placeName of the SpawnZone in MainScene.
        // The arrival LlegadaEste at x 12 is the target of MainScene's exit. It stands 2.5 units
        // clear of this 1-wide trigger, which spans x 14.5 to 15.5.
        GameObject exit = Obj("SalidaEste", null, 15, 0);
        Box(exit, 1, 6, true);
        GoToNewPlace go = exit.AddComponent<GoToNewPlace>();
        go.newSceneName = "MainScene";
        go.goToPlaceName = "EntradaOeste";
        Obj("LlegadaEste", null, 12, 0).AddComponent<SpawnZone>().placeName = "LlegadaEste";
    }

    // MainScene stands 100 units up, apart from World's area, so that nothing kept from World
    // stands on its places.
    private static void MainScene()
    {
        // Entering at x -12 puts the player 2.5 units east of the west exit's trigger, which spans
        // x -15.5 to -14.5. Facing (1, 0) points the player east, away from that exit.
        SpawnZone spawn = Obj("EntradaOeste", null, -12, 100).AddComponent<SpawnZone>();
        spawn.placeName = "EntradaOeste";
        spawn.facingDirection = new Vector2(1, 0);

        GameObject exit = Obj("SalidaOeste", null, -15, 100);
        Box(exit, 1, 6, true);
        GoToNewPlace go = exit.AddComponent<GoToNewPlace>();
        go.newSceneName = "World";
        go.goToPlaceName = "LlegadaEste";

        // The den spawns from enemyPrefab, with timeToSpawn 5, a starting timeToSpawnCounter of 2
        // and at most 3 enemies.
        EnemySpawner spawner = Obj("Guarida", null, 6, 100).AddComponent<EnemySpawner>();
        spawner.enemy = enemyPrefab;
        spawner.timeToSpawn = 5;
        spawner.timeToSpawnCounter = 2;
        spawner.maxNumberOfEnemiesSpawned = 3;
    }

    private static void Battle()
    {
        GameObject[] playerGraphics = new GameObject[3], enemyGraphics = new GameObject[3];
        GameObject[] playerBars = new GameObject[3], playerHealth = new GameObject[3], playerFury = new GameObject[3];
        GameObject[] enemyBars = new GameObject[3], enemyHealth = new GameObject[3], enemyFury = new GameObject[3];
        // Slots run down from y 2 to 0 and then -2, since 2 - 2i for i = 0, 1, 2. Players stand at
        // x -3 and enemies at x 3. Slot also fills entry i of the bar, health and fury arrays
        // passed to it.
        for (int i = 0; i < 3; i++)
        {
            playerGraphics[i] = Slot("TropaJugador" + (i + 1), -3, 2 - 2 * i, playerBars, playerHealth, playerFury, i);
            enemyGraphics[i] = Slot("TropaEnemiga" + (i + 1), 3, 2 - 2 * i, enemyBars, enemyHealth, enemyFury, i);
        }

        // The aura starts at (-4, 2), beside the first player slot at (-3, 2). The pointer starts
        // at (4, 2), beside the first enemy slot at (3, 2), and is inactive.
        Add<Aura>(Obj("Aura", null, -4, 2), "playerGraphics", playerGraphics);

        GameObject pointer = Obj("Puntero", null, 4, 2);
        pointer.SetActive(false);
        Add<Pointer>(pointer, "Enemygraphics", enemyGraphics);

        // The needle has a 5-long player-turn clip ending in OnPlayerTurnFadeComplete and a 1-long
        // enemy-turn clip ending in OnEnemyTurnFadeComplete. The player-turn clip is the default.
        GameObject clock = Obj("Reloj");
        Animator needle = clock.AddComponent<Animator>();
        needle.AddClip("clock_needle_rotation", 5, null, "OnPlayerTurnFadeComplete");
        needle.AddClip("clock_needle_animation_enemy_turn", 1, null, "OnEnemyTurnFadeComplete");
        needle.SetDefaultClip("clock_needle_rotation");
        ClockManager clockManager = clock.AddComponent<ClockManager>();

        GameObject hud = Ui("HUDBatalla", null);
        // Named fields go through Host.Set. The text fields, the ClockAnimator and the
        // clockManager that follow are assigned directly on the returned component.
        BattleManager battle = Add<BattleManager>(Obj("BattleManager"), "pointer", pointer,
            "enemyBars", enemyBars, "enemyHealthBars", enemyHealth, "enemyFuryBars", enemyFury, "enemyTroopsGraphics", enemyGraphics,
            "playerBars", playerBars, "playerHealthBars", playerHealth, "playerFuryBars", playerFury, "playerTroopsGraphics", playerGraphics,
            "playerDamageText", Label("DanoTropa", hud, ""), "playerDefenseText", Label("DefensaTropa", hud, ""),
            "enemyDamageText", Label("DanoEnemigo", hud, ""), "enemyDefenseText", Label("DefensaEnemigo", hud, ""),
            "enemyNameText", Label("NombreEnemigo", hud, ""), "damageNumber", damageNumber);
        battle.playerNameText = Label("NombreTropa", hud, "");
        battle.playerHealthText = Label("SaludTropa", hud, "");
        battle.playerFuryText = Label("FuriaTropa", hud, "");
        battle.enemyHealthText = Label("SaludEnemigo", hud, "");
        battle.enemyFuryText = Label("FuriaEnemigo", hud, "");
        battle.ClockAnimator = needle;
        battle.clockManager = clockManager;

        // The menu is a grid of two columns, 0 for the main actions and 1 for the auxiliaries, and
        // four rows numbered 0 to 3, matching maxHorizontalIndex 1 and maxVerticalIndex 3.
        GameObject menu = Ui("MenuBatalla", hud);
        MenuButtonController controller = menu.AddComponent<MenuButtonController>();
        controller.IsBattleMenuButtonController = true;
        controller.maxVerticalIndex = 3;
        controller.maxHorizontalIndex = 1;
        var auxiliary = new BattleMenuButton[4];
        var auxiliaryTexts = new Text[4];
        // The auxiliaries are built first, so the arrays handed to every main button are already
        // full. Their types start at enum value 1, and their texts stay empty.
        for (int i = 0; i < 4; i++)
        {
            auxiliary[i] = BattleButton(menu, controller, clockManager, "Auxiliar" + (i + 1), 1, i);
            auxiliary[i].auxiliaryType = (ButtonAuxiliaryType)(i + 1);
            auxiliaryTexts[i] = auxiliary[i].GetComponent<Text>();
        }
        string[] names = { "Ataque", "Habilidad", "Objeto", "Huir" };
        // Ataque, Habilidad and Objeto get main types 1, 2 and 3. Huir gets none and isExitButton.
        // All four buttons share one auxiliary array and one text array.
        for (int i = 0; i < 4; i++)
        {
            BattleMenuButton main = BattleButton(menu, controller, clockManager, names[i], 0, i);
            main.GetComponent<Text>().text = names[i];
            main.mainType = i < 3 ? (ButtonMainType)(i + 1) : ButtonMainType.none;
            main.isExitButton = i == 3;
            main.newSceneName = "World";
            main.auxiliaryButtons = auxiliary;
            main.auxiliaryTexts = auxiliaryTexts;
        }

        Obj("CambioBatalla").AddComponent<BattleLevelChanger>().newLevelName = "World";
        // The battle camera has CameraShake but no MainCamera tag and no follow target.
        GameObject camera = Obj("CamaraBatalla");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
    }

    /// <summary>
    /// The UI that the World's scripts fill, kept from the first World on.
    /// </summary>
    private static GameObject Canvas()
    {
        GameObject canvas = Ui("Canvas", null);
        canvas.AddComponent<DontDestroyOnLoad>();
        canvas.AddComponent<GameTools>().damageNumber = damageNumber;
        canvas.AddComponent<QuestManager>();
        canvas.AddComponent<AudioSource>();
        // The AudioSource is added first so that GetComponent finds it for the AudioManager.
        canvas.AddComponent<AudioManager>().audiosource = canvas.GetComponent<AudioSource>();

        GameObject hud = Ui("HUD", canvas);
        GameObject itemsBar = Ui("BarraObjetos", hud);
        // The bag label lives in the items bar, and the DialogueManager below receives that same
        // bar.
        Add<InventoryScript>(canvas, "bagText", Label("Bolsa", itemsBar, ""));
        GameObject tooltip = Ui("Tooltip", hud);
        tooltip.SetActive(false);
        // The stamina slider runs from 0 to 100 and starts full. The tooltip and its label start
        // inactive.
        Add<UIManager>(canvas, "playerRunningSlider", SliderObject("Resistencia", hud, 0, 100, 100),
            "tooltip", tooltip, "tooltipText", Label("TextoTooltip", tooltip, ""));

        GameObject talkButton = Ui("BotonDialogo", hud);
        talkButton.SetActive(false);
        talkButton.AddComponent<Text>().text = "Pulsa Enter para hablar";
        Add<PlayerFunctions>(canvas, "dialogueButton", talkButton);

        GameObject box = Ui("CajaDialogo", hud);
        box.SetActive(false);
        DialogueManager dialogue = canvas.AddComponent<DialogueManager>();
        dialogue.dialogueName = Label("Nombre", box, "");
        dialogue.dialogueText = Label("TextoDialogo", box, "");
        dialogue.dialoguePortrait = Ui("Retrato", box).AddComponent<Image>();
        dialogue.defaultFont = font;
        dialogue.dialogBox = box;
        dialogue.itemsBar = itemsBar;

        // The table's Cerrar button gets a null handler, so ButtonObject attaches no listener to
        // it.
        GameObject table = Ui("TablaMisiones", hud);
        table.AddComponent<CanvasGroup>();
        Add<QuestTable>(table, "questHolderPf", questHolder, "questsField", Ui("Ofertas", table),
            "closeButton", ButtonObject("Cerrar", table, null));

        // Alpha 0 makes Game.Show's Hidden skip the log and everything under it. The Misiones
        // button calls QuestLog.MyInstance.Fade() to change that.
        GameObject log = Ui("RegistroMisiones", hud);
        CanvasGroup logGroup = log.AddComponent<CanvasGroup>();
        logGroup.alpha = 0;
        logGroup.blocksRaycasts = false;
        Add<QuestLog>(log, "questSlotPf", questSlot, "questsField", Ui("ListaMisiones", log));
        GameObject info = Ui("InfoMision", log);
        // Some field names differ only by case, and each is bound to its own label: Description to
        // EtiquetaDescripcion, description to Descripcion, Exp to EtiquetaExperiencia, exp to
        // Experiencia.
        Add<QuestInfo>(info, "title", Label("Titulo", info, ""), "titleText", Label("Subtitulo", info, ""),
            "Description", Label("EtiquetaDescripcion", info, ""), "description", Label("Descripcion", info, ""),
            "Rewards", Label("EtiquetaRecompensas", info, ""), "Exp", Label("EtiquetaExperiencia", info, ""),
            "exp", Label("Experiencia", info, ""), "itemsObject", Ui("Recompensas", info), "rewardItemPf", rewardItem);
        ButtonObject("Misiones", hud, () => QuestLog.MyInstance.Fade());

        // The notice also starts at alpha 0, so Show prints neither of its labels until they are
        // faded in.
        GameObject banner = Ui("Aviso", hud);
        banner.AddComponent<CanvasGroup>().alpha = 0;
        Add<StartQuestText>(banner, "fadingTitle", Label("AvisoTitulo", banner, ""), "fadingText", Label("AvisoTexto", banner, ""));

        GameObject hurtImage = Ui("Herida", hud);
        hurtImage.AddComponent<Image>();
        hurtImage.AddComponent<Animator>();
        hurtImage.AddComponent<UIHurtEffect>();

        GameObject old = Ui("Antiguo", canvas);
        GameObject oldBox = Ui("CajaAntigua", old);
        // The old dialog starts with dialogActive set to true, its two welcome lines and the title
        // La aldea.
        OldDialogManager oldDialog = canvas.AddComponent<OldDialogManager>();
        oldDialog.dialogBox = oldBox;
        oldDialog.dialogText = Label("TextoAntiguo", oldBox, "");
        oldDialog.TitleText = Label("TituloAntiguo", oldBox, "");
        oldDialog.dialogActive = true;
        oldDialog.dialogLines = new[] { "Bienvenido a la aldea, viajero.", "Hay quien necesita tu ayuda." };
        oldDialog.titleLine = "La aldea";

        GameObject title = Ui("TituloMisiones", old);
        title.SetActive(false);
        title.AddComponent<Text>().text = "Misiones";
        // The old manager gets four inactive text slots and an inactive title to fill.
        var texts = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            texts[i] = Ui("MisionTexto" + (i + 1), old);
            texts[i].AddComponent<Text>();
            texts[i].SetActive(false);
        }
        OldQuestManager oldQuests = Add<OldQuestManager>(canvas, "titleText", title);
        oldQuests.Texts = texts;
        // The Kill quest's enemyName, Lobo, is the EnemyName that Enemy gives every HealthManager,
        // whatever the object is named.
        oldQuests.toShowQuests = new List<GameObject>
        {
            OldQuestObject(old, "MisionRecoger", QuestType.Pickup, 1, 20, "La flor azul", "Busca la flor azul",
                "Encuentra la flor azul junto al río.", "¡Has encontrado la flor azul!", q => { q.needsItem = true; q.itemNeeded = "FlorAzul"; }),
            OldQuestObject(old, "MisionCazar", QuestType.Kill, 2, 50, "El lobo", "Derrota al lobo",
                "Un lobo acecha el camino. Derrótalo.", "¡El lobo ya no molestará a nadie!", q => { q.needsEnemy = true; q.enemyName = "Lobo"; q.numberOfEnemies = 1; }),
        };

        // CanvasManager receives the HUD and the old UI roots, in that order.
        Add<CanvasManager>(canvas, "canvas", new[] { hud, old });
        return canvas;
    }

    /// <summary>
    /// Sets the fields that every old quest shares, then hands the quest to setup for the fields
    /// that belong to its type. setup is called unconditionally, so a null would throw.
    /// </summary>
    private static GameObject OldQuestObject(GameObject parent, string name, QuestType type, int id, int exp, string title,
        string text, string start, string complete, System.Action<OldQuest> setup)
    {
        OldQuest quest = Ui(name, parent).AddComponent<OldQuest>();
        quest.questType = type;
        quest.questID = id;
        quest.questExp = exp;
        quest.questTitle = title;
        quest.questText = text;
        quest.startText = start;
        quest.completeText = complete;
        setup(quest);
        return quest.gameObject;
    }

    private static GameObject Player()
    {
        GameObject player = Obj("Jugador");
        player.tag = "Player";
        // Rotation is frozen, and the 0.8 solid box collides with the villagers' boxes of the same
        // size.
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Box(player, 0.8f, 0.8f, false);
        player.AddComponent<Animator>();
        Add<PlayerController>(player, "Speed", 3f, "shiftSpeedMultiplier", 2f, "inmunityTime", 2f);
        player.AddComponent<HealthManager>().maxHealth = 100;
        player.AddComponent<FuryManager>().maxFury = 50;
        // Entry 1 of hpLevels and furyLevels, 100 and 50, equals the maxHealth and maxFury set
        // above. Each of those arrays holds five entries, while expToLevelUp holds four.
        CharacterStats stats = Add<CharacterStats>(player, "troopsPrefab", playerTroops);
        stats.characterName = "Viajero";
        stats.characterDmg = 5;
        stats.armorAgility = 2;
        stats.weaponAgility = 1;
        stats.expToLevelUp = new[] { 0, 50, 150, 300 };
        stats.hpLevels = new[] { 0, 100, 120, 150, 200 };
        stats.strenghtLevels = new[] { 0, 5, 7, 9, 12 };
        stats.defenseLevels = new[] { 0, 2, 3, 4, 5 };
        stats.furyLevels = new[] { 0, 50, 60, 70, 80 };
        stats.levelUpBurst = burst;

        // The weapon is a child trigger, 1.2 wide against the 0.8 body. Its hit point stands 0.5
        // above it in local space, and its damage of 5 equals characterDmg.
        GameObject weapon = Obj("Arma", player.transform);
        Box(weapon, 1.2f, 1.2f, true);
        WeaponDamage damage = weapon.AddComponent<WeaponDamage>();
        damage.damage = 5;
        damage.hurtAnimation = hurt;
        damage.hitPoint = Obj("PuntoGolpe", weapon.transform, 0, 0.5f);
        damage.damageNumber = damageNumber;
        return player;
    }

    private static GameObject Villager(string name, float x, float y, DialogueBase dialog, CharacterProfile profile, List<GameObject> quests)
    {
        GameObject npc = Obj(name, null, x, y);
        npc.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Box(npc, 0.8f, 0.8f, false);
        // Two colliders go on the same object: a solid 0.8 body and a 2.5 trigger around it.
        Box(npc, 2.5f, 2.5f, true);
        npc.AddComponent<Animator>();
        // The quest sign floats 0.8 above the villager and starts inactive.
        GameObject sign = Obj("Senal" + name, npc.transform, 0, 0.8f);
        sign.SetActive(false);
        Add<NPCQuests>(npc, "quests", quests).questSign = sign;
        Add<NPCDialog>(npc, "dialog", dialog, "MyProfile", profile);
        npc.AddComponent<NPCMovement>();
        return npc;
    }

    private static GameObject Enemy(string name, float x, float y)
    {
        // The name parameter only names the object. Tag, stats, EnemyName and loot are the same
        // for every wolf.
        GameObject enemy = Obj(name, null, x, y);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Box(enemy, 1, 1, false);
        Add<EnemyController>(enemy, "speed", 0.3f, "loot", new[] { fang });
        HealthManager health = enemy.AddComponent<HealthManager>();
        health.maxHealth = 30;
        health.expWhenDefeated = 40;
        health.EnemyName = "Lobo";
        enemy.AddComponent<FuryManager>().maxFury = 20;
        CharacterStats stats = Add<CharacterStats>(enemy, "troopsPrefab", enemyTroops);
        stats.characterName = "Lobo";
        stats.characterDmg = 4;
        stats.armorAgility = 1;
        // Strength and defense each hold a single entry, 1.
        stats.strenghtLevels = new[] { 1 };
        stats.defenseLevels = new[] { 1 };
        enemy.AddComponent<CollisionWithPlayer>().NewSceneName = "Battle";
        DamagePlayer damage = enemy.AddComponent<DamagePlayer>();
        damage.damage = 5;
        damage.damageNumber = damageNumber;
        enemy.AddComponent<EnemyDontDestroyOnLoad>();
        return enemy;
    }

    private static GameObject Troop(string name, float health, float damage, float agility, float fury)
    {
        // Each call makes its own prefab. The sprites are named after the troop with a right, left
        // or fallen suffix, and the defense multiplier is always 1.
        return Host.Prefab(() =>
        {
            GameObject troop = Obj(name);
            Add<Infantry>(troop, "troopName", name, "rightSprite", new Sprite(name + " derecha"),
                "leftSprite", new Sprite(name + " izquierda"), "deadSprite", new Sprite(name + " caido"),
                "healthMultiplier", health, "damageMultiplier", damage, "defenseMultiplier", 1f,
                "furyMultiplier", fury, "agilityMultiplier", agility);
            return troop;
        });
    }

    /// <summary>
    /// A battle slot: the troop's graphic and its bar with health and fury sliders, hidden until a
    /// troop takes it.
    /// </summary>
    private static GameObject Slot(string name, float x, float y, GameObject[] bars, GameObject[] health, GameObject[] fury, int i)
    {
        GameObject graphic = Obj(name, null, x, y);
        graphic.AddComponent<SpriteRenderer>();
        graphic.SetActive(false);
        // The bar is a root UI object rather than a child of the graphic, and it starts inactive.
        // Its health and fury sliders run from 0 to 1 and start at 0.
        bars[i] = Ui("Barra" + name, null);
        bars[i].SetActive(false);
        health[i] = SliderObject("Salud" + name, bars[i], 0, 1, 0).gameObject;
        fury[i] = SliderObject("Furia" + name, bars[i], 0, 1, 0).gameObject;
        return graphic;
    }

    private static BattleMenuButton BattleButton(GameObject menu, MenuButtonController controller, ClockManager clock, string name, int horizontal, int vertical)
    {
        GameObject go = Ui(name, menu);
        go.AddComponent<Text>();
        BattleMenuButton button = go.AddComponent<BattleMenuButton>();
        // Each battle button gets its own Animator, and they all share the controller and the
        // clock.
        button.animator = go.AddComponent<Animator>();
        button.menuButtonController = controller;
        button.clockManager = clock;
        button.thisHorizontalIndex = horizontal;
        button.thisVerticalIndex = vertical;
        return button;
    }

    private static void MenuEntry(GameObject menu, MenuButtonController controller, string name, string scene)
    {
        // ButtonObject also shows the name as Text, so Game's click finds the entry by its object
        // name or its text. The lambda captures the scene string for this entry.
        GameObject go = ButtonObject(name, menu, () => LevelChanger.MyInstance.ChangeScene(scene)).gameObject;
        go.AddComponent<MenuButton>();
        go.AddComponent<Animator>();
        go.AddComponent<AnimatorFunctions>().menuButtonController = controller;
    }

    private static CharacterProfile Profile(string name)
    {
        // The asset name and myName are both the given name. Every profile shares the one voice
        // clip.
        CharacterProfile profile = ScriptableObject.CreateInstance<CharacterProfile>();
        profile.name = name;
        profile.myName = name;
        profile.portrait = new Sprite("Retrato de " + name);
        profile.myVoice = voice;
        return profile;
    }

    private static DialogueBase Dialogue(CharacterProfile speaker, string text)
    {
        DialogueBase dialogue = ScriptableObject.CreateInstance<DialogueBase>();
        // Each dialogue holds exactly one line, spoken by the given profile.
        dialogue.dialogueInfo = new[] { new DialogueBase.Info { character = speaker, myText = text } };
        return dialogue;
    }

    private static CutsceneBase.Info Page(string text)
    {
        return new CutsceneBase.Info { myText = text, myImage = new Sprite("Lamina") };
    }

    private static Item ItemAsset(string title)
    {
        Item item = ScriptableObject.CreateInstance<Item>();
        item.name = title;
        // Title and icon are set by name through Host.Set. name is the asset's own name.
        Host.Set(item, "title", title);
        Host.Set(item, "icon", new Sprite("Icono de " + title));
        return item;
    }

    private static GameObject Effect(string name)
    {
        return Host.Prefab(() =>
        {
            GameObject go = Obj(name);
            // Effects destroy themselves after 0.5, half the lifetime of the damage number.
            go.AddComponent<DestroyAfterTime>().timeToDestroy = 0.5f;
            return go;
        });
    }

    private static void Sound(GameObject parent, AudioClip clip, bool loop)
    {
        // The child is named after the clip, for example fight_1.
        AudioSource source = Obj(clip.name, parent.transform).AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
    }

    private static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // Because worldPositionStays is false, x and y below are local to the parent, and for
            // root objects they are world coordinates. z is always 0.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent == null ? null : parent.transform);
        go.AddComponent<RectTransform>();
        return go;
    }

    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // Fields come in name and value pairs, and the component is added before any of them is
        // set. An odd count reads past the end and throws, and a non-string name fails the cast.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    private static void Box(GameObject go, float width, float height, bool trigger)
    {
        // Every call adds another collider, so calling it twice stacks two boxes on the object.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        label.font = font;
        return label;
    }

    private static Slider SliderObject(string name, GameObject parent, float min, float max, float value)
    {
        // The bounds are set before the value, so a start of 100 on the 0 to 100 stamina slider is
        // set against its final range.
        Slider slider = Ui(name, parent).AddComponent<Slider>();
        slider.maxValue = max;
        slider.minValue = min;
        slider.value = value;
        return slider;
    }

    private static Button ButtonObject(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Text>().text = name;
        Button button = go.AddComponent<Button>();
        // A null handler leaves the button with no listener.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
