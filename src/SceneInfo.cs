/*
 * A ScriptableObject asset holding one flag that scene-exit code sets before loading a scene.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "SceneInfo", menuName = "Persistence")]

public class SceneInfo : ScriptableObject
{
    public bool isNextScene = true;
}
