using UnityEngine;

/// <summary>
/// Interface for all entities who suffer gravity influence.
/// </summary>
public interface IAtractable
{
    /// <summary>
    /// Be influenced by a gravitational force
    /// </summary>
    /// <param name="forcePower">
    /// The strong of gravitiy influence.
    /// </param>
    /// <param name="forceDirection">
    /// The direction of gravitiy influence.
    /// </param>
    /// <param name="rotationInfluence">
    /// Set the rotation influence.
    /// </param>
    void BeInfluenced( float forcePower, Vector3 forceDirection, Vector3 rotationInfluence );

    /// <summary>
    /// Noticies the gravitational force field enter.
    /// </summary>
    /// <param name="field">
    /// The Force field.
    /// </param>
    void ForceFieldEnter(ForceField field);
    
    /// <summary>
    /// Noticies the gravitational force field exit.
    /// </summary>
    /// <param name="field">
    /// The Force field.
    /// </param>
    void ForceFieldExit(ForceField field);
}
