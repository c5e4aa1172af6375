/*
 * Keeps the first GameControl as a static instance and copies its two pickup states into a
 * serializable PlayerData.
 */
using UnityEngine;

[System.Serializable]
class PlayerData
{
    public int Pickup1state;
    public int Pickup2state;
}
public class GameControl : MonoBehaviour
{
    public int Pickup1state;
    public int Pickup2state;
    public static GameControl control;

    void Awake()
    {
        // A later instance destroys its own object, so control keeps pointing at the first.
        if (control == null)
        {
            control = this;
        }
        else if (control != this)
            Destroy(gameObject);
    }

    public void Save()
    {
        PlayerData data = new PlayerData();
        data.Pickup1state = Pickup1state;
        data.Pickup2state = Pickup2state;
    }

}
