using System;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaVia {

  /// <summary>
  /// Trigger changes appear  and function based on bullet system
  /// </summary>
  public class CrossHair : MonoBehaviour {
    /// <summary>
    /// Accuracy 2 widens each side of the fired crosshair by 5 units over its starting size.
    /// </summary>
    private const float RANGE_CONSTANT = 2.5f;
    private const float TARGET_DETECTION_SPEED = 10f;
    private const float COOL_DOWN_SPEED = 2f;

    [SerializeField] private float accuracy;
    [SerializeField] private RectTransform crossHair;
    private Vector2 crossHairSize;
    [SerializeField] private Vector2 normalSize;
    [SerializeField] private LayerMask targetLayer;

    private float range;
    private Vector2 random = Vector2.zero;
    private Vector2 maxCrossHairRange = Vector3.zero;
    private Vector3 impactPoint = Vector3.zero;

    /// <summary>
    /// Set the initial properties of the cross hair
    /// </summary>
    private void Start() {
      // The start size must be captured before SetAccuracy, which builds the widest size from it.
      crossHairSize = crossHair.sizeDelta;
      SetAccuracy(accuracy);
    }

    /// <summary>
    /// Changes the cross sairs look if it is hit
    /// </summary>
    private void Update() {
      // While the centre ray hits the target layer within range, the crosshair returns quickly to
      // its start size; otherwise it eases slowly toward normalSize.
      if(Physics.Raycast(Camera.main.ScreenPointToRay(crossHair.TransformPoint(Vector3.zero)), range, targetLayer)) {
        crossHair.sizeDelta = Vector2.Lerp(crossHair.sizeDelta, crossHairSize, Time.deltaTime * TARGET_DETECTION_SPEED);
      }
      else {
        crossHair.sizeDelta = Vector2.Lerp(crossHair.sizeDelta, normalSize, Time.deltaTime * COOL_DOWN_SPEED);
      }
    }

    /// <summary>
    /// Sets target shoot layer
    /// </summary>
    /// <param name="targetLayer"></param>
    public void SetTargetLayer(LayerMask targetLayer) {
      this.targetLayer = targetLayer;
    }

    /// <summary>
    /// Sets the shooting range
    /// </summary>
    /// <param name="range"></param>
    public void SetRange(float range) {
      this.range = range;
    }

    /// <summary>
    /// Sets the bullets accuracy
    /// </summary>
    /// <param name="accuracy"></param>
    public void SetAccuracy(float accuracy) {
      // Negative accuracy is made positive so the random spread range stays valid.
      this.accuracy = Mathf.Abs(accuracy);
      maxCrossHairRange = new Vector2(crossHairSize.x + this.accuracy * RANGE_CONSTANT, crossHairSize.y + this.accuracy * RANGE_CONSTANT);
    }

    /// <summary>
    /// Creates a random ray to shoot a bullet. The crosshair size changes to maximum size when it fires.
    /// </summary>
    /// <param name="fireRate"></param>
    /// <returns>Rays</returns>
    public Ray[] Fire(int fireRate) {
      // The crosshair jumps to its widest size on each shot, and Update narrows it again.
      crossHair.sizeDelta = maxCrossHairRange;
      Ray[] rays = new Ray[fireRate];

      for(int i = 0; i < fireRate; i++) {
        // Each ray is offset up to accuracy units on both axes from the crosshair centre; fireRate
        // 0 returns an empty array.
        random.x = UnityEngine.Random.RandomRange(-accuracy, accuracy);
        random.y = UnityEngine.Random.RandomRange(-accuracy, accuracy);

        impactPoint.x = random.x;
        impactPoint.y = random.y;

        rays[i] = Camera.main.ScreenPointToRay(crossHair.TransformPoint(impactPoint));
      }

      return rays;
    }
  }
}
