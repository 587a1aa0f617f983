/*
 * Spawns pickups once at Start: for each prefab, one instance at every MID-LINE waypoint child
 * whose index appears in the matching array. Fuel and boost sit 7 units back in z and health 7
 * forward; the rest sit on the waypoint itself.
 */
using UnityEngine;

public class PickUpManager : MonoBehaviour {

    public GameObject PathParent;
    public GameObject Cash, Fuel, HealthPack, SlowMotion,Boost,Revive;
    public int[] CashPoints, FuelPoints,HealthPoints,SlowMPoints,BoostPoints,RevivePoints;

    // Use this for initialization
    void Start () {

       
        // The parent is found by path at Start, replacing any inspector value.
        PathParent = GameObject.Find("Waypoint Manager/MID-LINE");


        InstantiateCash();
        InstantiateFuel();
        InstantiateHealth();
        InstantiateSlowMo();
        InstantiateBoost();
        InstantiateRevive();
    }

    void InstantiateCash()
    {
        for (int i = 0; i <= CashPoints.Length-1; i++)
        {
            // Entries are child indices: CashPoints {3, 10} spawns two cash pickups at children 3
            // and 10, unparented and unrotated. An empty array spawns nothing.
            Instantiate(Cash, PathParent.transform.GetChild(CashPoints[i]).position, Quaternion.identity);
        }

    }

    void InstantiateFuel()
    {
        for (int i = 0; i <= FuelPoints.Length-1; i++)
        {
            // Only fuel also adds this manager's own world position, so moving the manager shifts
            // fuel alone.
            Instantiate(Fuel, PathParent.transform.GetChild(FuelPoints[i]).position + this.transform.position + new Vector3(0, 0, -7), Quaternion.identity);
        }

    }
    void InstantiateHealth()
    {
        for (int i = 0; i <= HealthPoints.Length-1; i++)
        {
            Instantiate(HealthPack, PathParent.transform.GetChild(HealthPoints[i]).position + new Vector3(0,0,7), Quaternion.identity);
        }

    }
    void InstantiateSlowMo()
    {
        for (int i = 0; i <= SlowMPoints.Length-1; i++)
        {
            Instantiate(SlowMotion, PathParent.transform.GetChild(SlowMPoints[i]).position, Quaternion.identity);
        }

    }


    void InstantiateBoost()
    {
        for (int i = 0; i <= BoostPoints.Length-1; i++)
        {
            Instantiate(Boost, PathParent.transform.GetChild(BoostPoints[i]).position + new Vector3(0,0,-7), Quaternion.identity);
        }

    }

    void InstantiateRevive()
    {
        for (int i = 0; i <= RevivePoints.Length-1; i++)
        {
            Instantiate(Revive, PathParent.transform.GetChild(RevivePoints[i]).position, Quaternion.identity);
        }

    }
}
