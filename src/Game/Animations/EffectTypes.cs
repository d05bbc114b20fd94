using UnityEngine;

namespace Game.Animations
{
    /// <summary>The table an effect plays on: converts between world and table coordinates.</summary>
    public interface IVFXTable
    {
        Vector3 WorldToTablePosition(Vector3 position);
        Vector3 TableToWorldPosition(Vector3 position);
    }

    /// <summary>None must stay first: an effect starts at the default value.</summary>
    public enum EffectState { None, Started, Paused, Dormant, Stopped, Finished }

    /// <summary>Stored as int in card pools, so the values must stay as they are.</summary>
    public enum AnimationType { Area, Card, Vector, Projectile }
}
