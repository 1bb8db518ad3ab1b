using System;
using UnityEngine;

[Serializable]
public class ParticleSetting : MonoBehaviour
{
    /// <summary>
    /// Empty entry point; the component holds no behaviour of its own.
    /// </summary>
    public virtual void Main()
    {
    }
}
