using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorvaVia {

  /// <summary>
  /// Gun properties: Holds various properties for the game like damage, accuracy, recoilRate and rounds fired at one instance. 
  /// </summary>
  public class GunProperties : MonoBehaviour {
    /// <summary>
    /// One entry per upgrade level, indexed from 0.
    /// </summary>
    [Serializable]
    private class Properties {
      public int rounds;
      public float damage;
      public float accuracy;
      public int fireRate;
      public float recoilTime;
      public string animationState;
    }

    private float damage;
    private float accuracy;
    private float recoilRate;
    private int rounds;
    private int fireRate;
    private string animationState;

    [SerializeField] private List<Properties> properties;

    public int Rounds { get { return rounds; } }
    public float Damage { get { return damage; } }
    public float Accuracy { get { return accuracy; } }
    public int FireRate { get { return fireRate; } }
    public float RecoilTime { get { return recoilRate; } }
    public string AnimationState { get { return animationState; } }


    /// <summary>
    /// Loads the level from properties. For example, Level 0
    /// </summary>
    /// <param name="level">Level of the gun</param>
    public void LoadLevel(int level) {
      // An index past the end of the list leaves the previous values unchanged; before any load,
      // numbers are zero and the animation state is null.
      if(properties == null || properties.Count <= level) return;

      rounds = properties[level].rounds;
      damage = properties[level].damage;
      accuracy = properties[level].accuracy;
      fireRate = properties[level].fireRate;
      recoilRate = properties[level].recoilTime;
      animationState = properties[level].animationState;
    }
  }
}
