/*
 * Shows a drone reward panel after a boss dies: the OnBossDie event picks which of five drone
 * objects to show, and a screen tap closes the panel. The static Instance is set in Awake, and
 * each enable hides every drone object again.
 */
using UnityEngine;
public class UnlockDrone : MonoBehaviour
{
    public static UnlockDrone Instance;

    [SerializeField] GameObject D4;
    [SerializeField] GameObject D6;
    [SerializeField] GameObject D8;
    [SerializeField] GameObject D9;
    [SerializeField] GameObject D10;

    public GameObject RewardDrone;
    private void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        D4.SetActive(false);
        D6.SetActive(false);
        D8.SetActive(false);
        D9.SetActive(false);
        D10.SetActive(false);
    }
    void Start()
    {
        // The event parameter is cast to int, so whoever posts OnBossDie must send the boss id as
        // an int.
        EventDispatcher.Instance.RegisterListener(EventID.OnBossDie, (param) => OnBossDie((int)param));
    }

    void OnBossDie(int id)
    {
        // Boss 1 shows D6, 2 shows D8, 3 shows D10, 4 shows D9 and 5 shows D4; any other id
        // changes nothing.
        switch (id)
        {
            case 1:
                ActiveDrone(false, true, false, false, false);
                break;
            case 2:
                ActiveDrone(false, false, true, false, false);
                break;
            case 3:
                ActiveDrone(false, false, false, false, true);
                break;
            case 4:
                ActiveDrone(false, false, false, true, false);
                break;
            case 5:
                ActiveDrone(true, false, false, false, false);
                break;
            default:
                break;
        }
    }

    void ActiveDrone(bool showD4, bool showD6, bool showD8, bool showD9, bool showD10)
    {
        D4.SetActive(showD4);
        D6.SetActive(showD6);
        D8.SetActive(showD8);
        D9.SetActive(showD9);
        D10.SetActive(showD10);
    }

    public void TapScreen()
    {
        UIManager.Instance.BG.SetActive(false);
        RewardDrone.SetActive(false);
        // Invoke finds MoveEnd by name after 0.5 s, so renaming that method would stop the delayed
        // close.
        Invoke("MoveEnd", 0.5f);
    }
    void MoveEnd()
    {
        PlayerController.Instance.MovePosComplete();
        gameObject.SetActive(false);
    }
}
