/*
 * Holds preset positions, offsets and scales for gameplay, drones and the UI screens as public
 * fields. The component is created on first use under the singleton host, so every caller reads
 * the same instance. Because it is added at runtime, its values come from the field initializers.
 */
using UnityEngine;

public class Vector3Manager : MonoBehaviour {
    static Vector3Manager instance;
    
    //Atribute
    //Player
    public Vector3 POSATTACKBOS = new Vector3(0, 2.8f, 1), POSADELTASHIELD = new Vector3(0.385f, 1);

    public Vector3 LEFTPOSATTACKE6 = new Vector3(1, 1, 1), RIGHTPOSATTACKE6 = new Vector3(-1, 1, 1),
                      CENTERPOSATTACKE6= new Vector3(0, 1.5f, 1);

    public Vector3 POSWARNINGROCKET = Vector3.zero;
    /// <summary>
    /// The two matrix points mirror each other across x = 0, at x 4 and x -4, both at height 5.
    /// </summary>
    public Vector3 POSRIGHTMATRIX = new Vector3(4, 5, 0), POSLEFTMATRIX = new Vector3(-4, 5, 0);
    public Vector3 DEFAULTSCALEBULLET2 = new Vector3(0.5f, 0.5f, 1);
    public Vector3 SCALEBULLETE3 = new Vector3(1.2f, 1.2f, 1);
    /// <summary>
    /// With two arguments the z component is 0, giving (0.3, 0.2, 0).
    /// </summary>
    public Vector3 BOXSIZES4 = new Vector3(0.3f, 0.2f);

    //Drone
    public Vector3 DEFAULTPOSITIONDRONE = new Vector3(-1.3f, -8, 1);

    //UIGamePlay
    public Vector3 POSDRONEUI1 = new Vector3(0, 1.5f, 0);
    public Vector3 SCALEUIPLAYER = new Vector3(0.7f, 0.7f, 0.7f);
    public Vector3 SCALEUIPLAYERDEFAULT = new Vector3(0.95f, 0.95f, 0.95f);
    public Vector3 POSPLAYERUI = new Vector3(0, 1.8f, 0);
    //UIShop
    public Vector3 POSPLAYERUISHOP = new Vector3(-1.5f, 0.5f, 1);

    public Vector3 POSDRONEUI2 = new Vector3(-1.5f, 1.5f, 0);
    public Vector3 POSDRONEUISHOP = new Vector3(0, 0.5f, 0);
    public Vector3 DELTAXTHUMBAILUI = new Vector3(1.9f, 0, 0);
    public Vector3 DEFAULTSCALEDRONE = new Vector3(1.5f, 1.5f, 1);

    //UIContinueAndChangeAnm
    public Vector3 SCALEIMAGEREADY = new Vector3(2.5f, 2.5f, 1);
    /// <summary>
    /// A negative x scale flips an object horizontally while keeping its size.
    /// </summary>
    public Vector3 SCALEFISTRIGHT = new Vector3(-1, 1, 1);
    //Scale
    public Vector3 ScalePlayer = new Vector3(1, 1, 1);
    public Vector3 ScaleDrone = new Vector3(1, 1, 1);
    /// <summary>
    /// A Vector3 assigned to a Vector2 field drops z, so this stores (0, 920). The same holds for
    /// the UIHome fields below.
    /// </summary>
    public Vector2 PosInitRevive = new Vector3(0,920,0);
    //UIHome
    public Vector2 LeftUIGamePlay = new Vector3(-64,-30,0);
    public Vector2 RightUIGamePlay = new Vector3(60,-82, 0);
    public Vector2 PosDecorateInitHome = new Vector2(0, 540);
    //Button Init position //show menu
    public Vector2 PosBtnInitShop = new Vector2(440f, -94.8f);
    /// <summary>
    /// Each initial button position sits 188 further out on x than its matching position below, on
    /// the same row. For example, setting is at 440 against 252, and leaderboard is at -435 against
    /// -247.
    /// </summary>
    public Vector2 PosBtnInitSetting = new Vector2(440f, -274f);
    public Vector2 PosBtnInitPlay = new Vector2(60f, -82f);
    public Vector2 PosBtnInitQuest = new Vector2(-435f, -94.7f);
    public Vector2 PosBtnInitLeaderboard = new Vector2(-435f, -274f);
    //Button
    public Vector2 PosBtnQuest = new Vector2(-247f, -94.7f);
    public Vector2 PosBtnLeaderboard = new Vector2(-247f, -274f);
    public Vector2 PosBtnShop = new Vector2(252f, -94.7f);
    public Vector2 PosBtnSetting = new Vector2(252f, -274f);
    //GETSET
    public static Vector3Manager Instance { get {
            if (instance == null)
            {
                instance = SingletonManager.AddComponent<Vector3Manager>();
            }
            return instance; } }
}
