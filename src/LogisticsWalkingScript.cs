/*
 * Shows one walking figure per truck driver. Setup collects the drivers of trucks 1 to 5 in order,
 * and dataInput turns on that many SingleWalkingScript figures, each on its own path, and hides
 * the rest. OnReady and OnEnable run Setup only if it has not run yet, while LogisticsScript calls
 * it directly after each driver change.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogisticsWalkingScript : MonoBehaviour, IReadyListener
{
    /// <summary>
    /// Five figures and five paths are expected; figure i walks Path(i+1).
    /// </summary>
    public SingleWalkingScript[] the_char; //0-4
    public RectTransform[] Path1;
    public RectTransform[] Path2;
    public RectTransform[] Path3;
    public RectTransform[] Path4;
    public RectTransform[] Path5;

    private DataObject.UserEmployee[] ue_list;
    /// <summary>
    /// Set at the start of Setup so the ready and enable hooks skip a repeat run; direct Setup
    /// calls still rebuild.
    /// </summary>
    private bool isSetup;

    private static LogisticsWalkingScript instance;


    public static LogisticsWalkingScript GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        GameStartUpManager.GetInstance().SubscribeStartGame(this);
    }

    public void OnReady()
    {
        if (!isSetup)
        {
            Setup();
        }
    }

    public void OnEnable()
    {
        if (!isSetup)
        {
            Setup();
        }
    }

    public void Setup()
    {
        isSetup = true;
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        List<DataObject.UserEmployee> temp = new List<DataObject.UserEmployee>();
        // Empty slots are skipped, so figures are packed: with drivers only in trucks 2 and 5,
        // figure 0 walks Path1 with truck 2's driver and figure 1 walks Path2 with truck 5's.
        for (int nn = 0; nn < 5; nn++)
        {
            if (up.getUserTruckMap().ContainsKey(nn + 1))
            {
                if (up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap().ContainsKey(1))
                {
                    temp.Add(up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap()[1]);
                }
            }
        }
        setup_II(temp.ToArray());
    }

    private void setup_II(DataObject.UserEmployee[] _ue_list)
    {
        ue_list = _ue_list;
        dataInput();
    }

    private void dataInput()
    {
        for (int nn = 0; nn < 5; nn++)
        {
            // ue_list never has more than five entries because Setup scans five trucks.
            if (nn < ue_list.Length)
            {
                the_char[nn].gameObject.SetActive(true);
                switch (nn)
                {
                    case 0:
                        the_char[nn].Setup(nn, ue_list[nn], Path1);
                        break;
                    case 1:
                        the_char[nn].Setup(nn, ue_list[nn], Path2);
                        break;
                    case 2:
                        the_char[nn].Setup(nn, ue_list[nn], Path3);
                        break;
                    case 3:
                        the_char[nn].Setup(nn, ue_list[nn], Path4);
                        break;
                    case 4:
                        the_char[nn].Setup(nn, ue_list[nn], Path5);
                        break;
                }
            }
            else
            {
                the_char[nn].gameObject.SetActive(false);
            }
        }
    }


}
