/*
 * Holds scene-wide effects that other scripts trigger through its singleton: a delayed sweep that
 * hides every active hazard and the bonus, a shuriken blast spawn, and the missile relocation
 * after the missile hits a saw.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{

    public static GameControl MyInstance;
    public GameObject bonus;
    public GameObject shurikenBlast;
    public GameObject player;
    public GameObject missile;
    public GameObject missileBlast;
    
    GameObject[] allShuriken;
    GameObject[] allSaw;

    int index;
    int indexMaxLength;

    float randomYValue;

    void Awake() {
        if (MyInstance == null)
        {
            MyInstance = this;
        }
    }

    void FuncSetFalseObj() {

        // FindGameObjectsWithTag returns only active objects, so hazards already inactive in the
        // pools are not touched.
        allShuriken = GameObject.FindGameObjectsWithTag("Shuriken");
        indexMaxLength = allShuriken.Length;

        for (index = 0; index < indexMaxLength; index++) {
            allShuriken[index].SetActive(false);

        }

        allSaw = GameObject.FindGameObjectsWithTag("Saw");
        indexMaxLength = allSaw.Length;

        for (index = 0; index < indexMaxLength; index++) {
            allSaw[index].SetActive(false);

        }

        if (bonus.activeSelf) {
            bonus.SetActive(false);
        }
    }

    public void FuncSetAllObjectFalse() {
        // The sweep runs 0.5 s after this call, and hazards stay visible until then.
        Invoke("FuncSetFalseObj", 0.5f);
    }

    public void FuncShurikenBlast(Vector3 shurikenPosition) {

        Instantiate(shurikenBlast, shurikenPosition, shurikenBlast.transform.rotation);
    }

    public void FuncMissilePositionChange(Vector3 missileNewPosition) {

        Instantiate(missileBlast, missileNewPosition, Quaternion.identity);

        // Spawns the blast where the missile hit, then moves the missile 11 units behind the
        // player at a height in [-15.1, 15.1], a wider band than the hazards use.
        randomYValue = Random.Range(-15.1f, 15.1f);

        missile.transform.position = new Vector3(player.transform.position.x - 11f, randomYValue, 0.0f);
    }
}
