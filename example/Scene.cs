// The game's scene as Unity would load it, built in code: every object and Inspector reference that the scripts
// use, with blank placeholders for texts, images, sprites and materials. Step() does Unity's part for a frame:
// the physics contacts of the player's car, then the scripts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Building a Scene wipes the host's registry and then creates every object, so a constructed Scene
/// is the only one the host updates, and each script gets the references its Inspector fields would
/// hold before its first Start. After that, time moves only through Step or Run. Each Step first
/// checks the car's box against every tagged body to report new contacts and trigger exits, then
/// lets the host run one frame of FrameTime. The one value Step carries from call to call is the
/// set of bodies the car overlapped last time, which decides what counts as arriving or leaving.
/// </summary>
public class Scene
{
    /// <summary>
    /// Sixty frames a second, so Program's limit of 120 / FrameTime is 7200 frames and Run(1.5f) is
    /// about 90 steps.
    /// </summary>
    public const float FrameTime = 1 / 60f;

    // Half sizes (x, z) of the car and of the bodies that it can touch, by tag.
    static readonly Vector3 carHalfSize = new Vector3(1, 0, 2);
    /// <summary>
    /// Only these tags are tested in Contacts, so a body with any other tag never reaches the car.
    /// Worked example: a coin (0.5) and the car (1, 2) overlap when their x centres differ by less
    /// than 1.5 and their z centres by less than 2.5.
    /// </summary>
    static readonly Dictionary<string, Vector3> halfSizes = new Dictionary<string, Vector3>
    {
        { "Road", new Vector3(7, 0, 50) },
        { "DestroyerDet", new Vector3(7, 0, 0.5f) },
        { "Border", new Vector3(0.5f, 0, 50) },
        { "Coin", new Vector3(0.5f, 0, 0.5f) },
        { "AICar", new Vector3(1, 0, 2) },
        { "NearMiss", new Vector3(3, 0, 4) },
    };
    /// <summary>
    /// Reaching a body with one of these tags sends nothing, and only leaving it sends
    /// OnTriggerExit; every other tag in halfSizes gets OnCollisionEnter on arrival and nothing on
    /// leaving.
    /// </summary>
    static readonly string[] triggers = { "Road", "DestroyerDet", "NearMiss" };

    public GameObject car;
    public CarController carController;
    public DriftBonus drift;
    public CarFollow carFollow;
    public CoinsManager coinMan;
    public ScoreManager scoreMan;
    public PlayMenu playMenu;
    public ChallengeManager challengeMan;
    public CarManager carMan;
    public CaseManager caseMan;
    public ColorManager colorMan;
    public FreeCoins freeCoins;
    public RewardedAds rewAds;
    public Button openCaseButton;
    public Button freeCoinsButton;
    /// <summary>
    /// Bodies that overlapped the car at the last Contacts; it is replaced as a whole each time
    /// rather than edited.
    /// </summary>
    HashSet<GameObject> touching = new HashSet<GameObject>();

    public Scene()
    {
        // Must come first: it empties the host's object list, so objects of an earlier Scene stop
        // being updated or found by tag.
        Host.NewScene();
        // The car starts at z -40, inside the first piece (z -50 to 50), so that Road trigger
        // already counts as touching and its exit comes once the car passes z 52 (50 + 2).
        car = Body("Car", "Player", null, 0, -40);
        carController = car.AddComponent<CarController>();
        CollisionInformator informator = car.AddComponent<CollisionInformator>();
        drift = car.AddComponent<DriftBonus>();
        // Twenty mesh children, one for each of the twenty car buttons made below.
        GameObject[] carMeshes = new GameObject[20];
        for (int i = 0; i < carMeshes.Length; i++)
        {
            carMeshes[i] = new GameObject("CarMesh" + i);
            carMeshes[i].transform.parent = car.transform;
        }
        carFollow = Add<CarFollow>("Main Camera");
        carFollow.Car = car;

        coinMan = Add<CoinsManager>("CoinsManager");
        scoreMan = Add<ScoreManager>("ScoreManager");
        playMenu = Add<PlayMenu>("PlayMenu");
        challengeMan = Add<ChallengeManager>("ChallengeManager");
        carMan = Add<CarManager>("CarManager");
        caseMan = Add<CaseManager>("CaseManager");
        colorMan = Add<ColorManager>("ColorManager");
        freeCoins = Add<FreeCoins>("FreeCoins");
        // RewardedAds shares the FreeCoins object, so hiding that object also stops its updates
        // and blocks clicks on the button added to it below.
        rewAds = freeCoins.gameObject.AddComponent<RewardedAds>();

        coinMan.CoinsText = Add<Text>("CoinsText");
        coinMan.coinPickup = new AudioClip();
        coinMan.audioSource = coinMan.gameObject.AddComponent<AudioSource>();
        scoreMan.Car = car;
        scoreMan.ScoreText = Add<Text>("ScoreText");
        playMenu.scoreMan = scoreMan;
        playMenu.challengeMan = challengeMan;
        informator.playM = playMenu;
        informator.coinMan = coinMan;
        informator.challengeMan = challengeMan;
        carController.playMan = playMenu;
        carController.drift = drift;
        drift.coinMan = coinMan;
        drift.playMan = playMenu;
        drift.scoreMan = scoreMan;
        drift.audioSource = car.AddComponent<AudioSource>();
        drift.DriftBonusNotify = Hidden("DriftBonusNotify");
        drift.challengeMan = challengeMan;

        challengeMan.challengeText = Add<Text>("ChallengeText");
        challengeMan.challengeText2 = Add<Text>("ChallengeText2");
        challengeMan.challengeNumber = Add<Text>("ChallengeNumber");
        challengeMan.challengesAmount = 65;
        challengeMan.playMan = playMenu;
        challengeMan.coinMan = coinMan;
        challengeMan.CompletePanel = Hidden("CompletePanel");
        challengeMan.carMan = carMan;

        carMan.CarMeshes = carMeshes;
        carMan.contrl = carController;
        carMan.buttons = new Button[20];
        for (int i = 0; i < carMan.buttons.Length; i++)
        {
            // A copy per pass, because the lambda captures the variable: capturing i would make
            // every button select car 20, the value i has after the loop.
            int car = i;
            carMan.buttons[i] = Button("CarButton" + i, () => carMan.CarSelect(car));
        }

        caseMan.coinMan = coinMan;
        caseMan.carMan = carMan;
        caseMan.PossibleUnlocks = new[] { "1b", "2b", "3b", "4b", "5b", "6b", "7b", "8b", "9b", "1c", "6c", "7c" };
        // One sprite per entry, so any index into PossibleUnlocks is also valid here.
        caseMan.winningSprites = new Sprite[caseMan.PossibleUnlocks.Length];
        for (int i = 0; i < caseMan.winningSprites.Length; i++)
        {
            caseMan.winningSprites[i] = new Sprite();
        }
        caseMan.WonImage = Add<Image>("WonImage");
        caseMan.WonText = Add<Text>("WonText");
        caseMan.unlockMan = Add<UnlockRotator>("Case");
        openCaseButton = Button("OpenButton", caseMan.OpenCase);
        caseMan.OpenButton = openCaseButton.gameObject;
        caseMan.FailText = Hidden("FailText");
        caseMan.emptyIMG = new Sprite();

        // Paint colours: black (the start), red, blue and yellow, with their prices.
        colorMan.coinsMan = coinMan;
        colorMan.mat = new Material();
        // Each row is red, green, blue and price, and the row index is the colour number that
        // SetColor receives.
        float[,] colours = { { 0, 0, 0, 0 }, { 1, 0, 0, 100 }, { 0, 0.3f, 1, 100 }, { 1, 1, 0, 150 } };
        colorMan.buttons = new Button[colours.GetLength(0)];
        for (int i = 0; i < colorMan.buttons.Length; i++)
        {
            int colour = i;
            // OnClick runs these in the order added: button 3, for example, sends SetPrice(150),
            // then 1, 1 and 0 to the three channel setters, then SetColor(3).
            colorMan.buttons[i] = Button("ColorButton" + i, () => colorMan.SetPrice((int)colours[colour, 3]),
                () => colorMan.SetColor1(colours[colour, 0]), () => colorMan.SetColor2(colours[colour, 1]),
                () => colorMan.SetColor3(colours[colour, 2]), () => colorMan.SetColor(colour));
        }

        freeCoins.rewAds = rewAds;
        freeCoins.img = freeCoins.gameObject.AddComponent<Image>();
        freeCoinsButton = freeCoins.gameObject.AddComponent<Button>();
        freeCoinsButton.onClick.AddListener(rewAds.ShowRewardedAd);
        rewAds.amountText = Add<Text>("FreeCoinsText");
        rewAds.coinMan = coinMan;

        // The road: the first piece, and the two prefabs (an AI car on the left or the right) that SpawnNext copies.
        GameObject prefabs = Hidden("Prefabs");
        // Parented to the hidden Prefabs object, the two prefabs are skipped by updates, tag
        // searches and Contacts. A copy made by Instantiate has no parent and keeps the root's own
        // active flag, so it is live.
        GameObject[] roads = { Road(prefabs.transform, -3), Road(prefabs.transform, 3) };
        foreach (GameObject road in new[] { Road(null, 3), roads[0], roads[1] })
        {
            road.GetComponent<SpawnNext>().roads = roads;
        }
    }

    // A road piece of 100 along z around its position: borders, three coins, an AI car with its near-miss zone,
    // and the destroyer that takes the piece out once the car is 30 into the next one.
    static GameObject Road(Transform parent, float aiCarX)
    {
        GameObject road = Body("Road", "Road", parent, 0, 0);
        road.AddComponent<SpawnNext>();
        GameObject destroyer = Body("DestroyerDet", "DestroyerDet", road.transform, 0, 80);
        destroyer.AddComponent<DestroyCurrent>().ThisRoad = road;
        // Borders at x ±7.5 with half width 0.5: the car, half width 1, hits one once its x passes
        // 6 (7.5 - 0.5 - 1).
        Body("Border", "Border", road.transform, -7.5f, 0);
        Body("Border", "Border", road.transform, 7.5f, 0);
        for (int z = -5; z <= 5; z += 5)
        {
            Body("Coin", "Coin", road.transform, 0, z).AddComponent<CoinDestroy>();
        }
        // The AI car sits 30 ahead of the piece's centre. With the car's half sizes added, the car
        // hits it when x is within 2 and z within 4, and is inside the near-miss zone when x is
        // within 4 and z within 6.
        GameObject aiCar = Body("AICar", "AICar", road.transform, aiCarX, 30);
        Body("NearMiss", "NearMiss", aiCar.transform, 0, 0);
        return road;
    }

    static GameObject Body(string name, string tag, Transform parent, float x, float z)
    {
        GameObject body = new GameObject(name);
        body.tag = tag;
        // The Collider is what Contacts passes on a trigger exit.
        body.AddComponent<Collider>();
        body.transform.parent = parent;
        // The offset is taken from the parent's position, or from the origin with no parent, and
        // the body keeps that offset as the parent moves.
        body.transform.position = (parent == null ? new Vector3() : parent.position) + new Vector3(x, 0, z);
        return body;
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        // Inactive, so it and its children stay out of updates, tag searches and Contacts.
        hidden.SetActive(false);
        return hidden;
    }

    // A button whose OnClick holds these calls, in this order.
    static Button Button(string name, params UnityAction[] onClick)
    {
        Button button = Add<Button>(name);
        foreach (UnityAction call in onClick)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    public void Step()
    {
        // Contacts goes first, so messages caused by the positions the last frame left behind
        // arrive before this frame's Start and Update.
        Contacts();
        Host.Frame(FrameTime);
    }

    public void Run(float seconds)
    {
        // It counts in FrameTime steps with float sums, so 0.5 seconds gives about 30 steps.
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Step();
        }
    }

    // What Unity's physics reports for the car: OnCollisionEnter to both sides when it reaches a body, and
    // OnTriggerExit to the car when it leaves a trigger.
    void Contacts()
    {
        HashSet<GameObject> now = new HashSet<GameObject>();
        foreach (KeyValuePair<string, Vector3> size in halfSizes)
        {
            foreach (GameObject other in GameObject.FindGameObjectsWithTag(size.Key))
            {
                Vector3 distance = other.transform.position - car.transform.position;
                // Only x and z are compared, with strict bounds, so boxes that merely touch edge
                // to edge do not count.
                if (Math.Abs(distance.x) < size.Value.x + carHalfSize.x
                    && Math.Abs(distance.z) < size.Value.z + carHalfSize.z)
                {
                    now.Add(other);
                }
            }
        }
        foreach (GameObject other in now)
        {
            // Each side gets a Collision naming the other body; staying in contact sends nothing
            // more.
            if (!touching.Contains(other) && Array.IndexOf(triggers, other.tag) < 0)
            {
                car.SendMessage("OnCollisionEnter", new Collision(other));
                other.SendMessage("OnCollisionEnter", new Collision(car));
            }
        }
        foreach (GameObject other in touching)
        {
            // Only the car is told, and only for trigger tags; leaving a solid body sends nothing.
            if (!now.Contains(other) && Array.IndexOf(triggers, other.tag) >= 0)
            {
                car.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
            }
        }
        touching = now;
    }
}
