/*
 * Destroys its GameObject deadTime seconds after Awake runs.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TALDAVIO_DeadTime : MonoBehaviour
{
    public float deadTime;

    void Awake()
    {
        MonoBehaviour.Destroy(base.gameObject, deadTime);
    }
}
