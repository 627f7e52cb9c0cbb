/*
 * Holds shared colour presets for UI panels, shields, map dots and per-ship tints, created lazily
 * under the singleton host. Colours given three arguments are opaque. In each ship set, the first
 * and third colours use alpha 175/255 (about 0.69) and 52/255 (about 0.2).
 */
using UnityEngine;

public class ColorManager : MonoBehaviour {
    static ColorManager instance;
    //Atribute
    //GameColor
    public Color ColorDefault = new Color(1, 1, 1, 1), ColorDefault2 = new Color(1, 1, 1, 0.5f), ColorDefault0 = new Color(1, 1, 1, 0f),
        ColorDefaultOpacity = new Color(0.5f,0.5f,0.5f,0.5f), ColorDefaultOpacity2 = new Color(0.5f, 0.5f, 0.5f, 0.7f),
        ColorShieldB4 = new Color(1, 184 / 255f, 51 / 255f), ColorShieldColB2 = new Color(157 / 255f, 1, 0);
    /// <summary>
    /// The panel presets are all black and differ only in alpha: 1, 0, 0.7 and 0.4.
    /// </summary>
    public Color ColorPanelDefault = new Color(0, 0, 0, 1), ColorPanelDefault0 = new Color(0, 0, 0, 0f), ColorPanelDefault1 = new Color(0, 0, 0, 0.7f), 
        ColorPanelDefault2 = new Color(0, 0, 0, 0.4f);
      /// <summary>
      /// Channels are 0–255 values divided by 255f. The float literal matters, since 22 / 255 in
      /// integers would be 0, while 22 / 255f gives about 0.086.
      /// </summary>
      public Color ColorDotMap = new Color(22 / 255f, 234 / 255f, 1, 0.6f);
    //ColorShip
    //Ship1
    public Color ColorShip11=new Color(1,81/255f,17/255f,175/255f), ColorShip12 = new Color(1, 79 / 255f, 240 / 255f, 15 / 255f), ColorShip13 = new Color(1, 100 / 255f, 0, 52 / 255f),
        ColorShip14 = new Color(1, 123 / 255f, 38 / 255f);
    //Ship2
    public Color ColorShip21 = new Color(145 / 255f, 242 / 255f, 16 / 255f, 175 / 255f), ColorShip22 = new Color(19 / 255f, 1, 0), ColorShip23 = new Color(7 / 255f,  189/255f, 0, 52 / 255f),
        ColorShip24 = new Color(146 / 255f, 1, 0);
    //Ship3
    public Color ColorShip31 = new Color(68/255f, 1, 247 / 255f, 175 / 255f), ColorShip32 = new Color(0, 65 / 255f, 1), ColorShip33 = new Color(26 / 255f, 104 / 255f, 1, 52 / 255f),
        ColorShip34 = new Color(34 / 255f, 1, 182 / 255f);
    //Ship5
    public Color ColorShip51 = new Color(1, 185 / 255f,0,175/255f), ColorShip52 = new Color(63 / 255f, 60 / 255f, 62 / 255f, 62 / 255f), ColorShip53 = new Color(1, 111 / 255f, 0, 52 / 255f),
        ColorShip54 = new Color(1,216/255f, 0);
    /// <summary>
    /// Repeated first access stays on one component, because SingletonManager.AddComponent returns
    /// an existing ColorManager under the host before creating one.
    /// </summary>
    static public ColorManager Instance { get {
            if (instance == null)
            {
                instance = SingletonManager.AddComponent<ColorManager>();
            }
            return instance; } }
}
