/*
 * Drives the Animator's hand and foot IK goals toward target transforms on every IK pass. The
 * targets come from a HumanIKTargets component on this object or a parent when one is found.
 * Element 0 of each array steers the left limb and element 1 the right, and one reach value per
 * limb pair weights both position and rotation.
 */
using UnityEngine;

public class HumanIK : MonoBehaviour
{
    private Animator animator;

    public Transform[] handPoints, footPoints;

    public float handsReach = 0.85f, footsReach = 0.85f;

    void Awake()
    {
        GetRefs();
    }

    void Start()
    {
        GetRefs();
    }
    private void GetRefs()
    {
        // The cached Animator is kept, so the repeat call from Start only re-reads the parent
        // targets.
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if(animator == null)
        {
            // Without an Animator there is nothing for the IK calls to drive, so the component
            // turns itself off.
            enabled = false;
        }

        HumanIKTargets humanRoot = GetComponentInParent<HumanIKTargets>();
        // The parent's arrays replace any set in the Inspector and are shared by reference, not
        // copied.
        if (humanRoot != null)
        {
            handPoints = humanRoot.handPoints;
            footPoints = humanRoot.footPoints;
        }
    }

    /// <summary>
    /// Unity calls this during the IK pass of a layer that has IK enabled.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        SetHands();

        SetFoots();
    }

    void SetHands()
    {
        if (handPoints.Length == 0) return;

        animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, handsReach);
        animator.SetIKPosition(AvatarIKGoal.LeftHand, handPoints[0].position);
        animator.SetIKRotation(AvatarIKGoal.LeftHand, handPoints[0].rotation);

        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, handsReach);
        animator.SetIKPosition(AvatarIKGoal.RightHand, handPoints[1].position);
        animator.SetIKRotation(AvatarIKGoal.RightHand, handPoints[1].rotation);
    }
    void SetFoots()
    {
        if (footPoints.Length == 0) return;

        animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, footsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, footsReach);
        animator.SetIKPosition(AvatarIKGoal.LeftFoot, footPoints[0].position);
        animator.SetIKRotation(AvatarIKGoal.LeftFoot, footPoints[0].rotation);

        animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, footsReach);
        animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, footsReach);
        animator.SetIKPosition(AvatarIKGoal.RightFoot, footPoints[1].position);
        animator.SetIKRotation(AvatarIKGoal.RightFoot, footPoints[1].rotation);
    }
}
