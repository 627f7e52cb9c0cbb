/*
 * Animates a skill object with DOTween. Attack tilts it, lifts it one unit, then flies it to a
 * target with an overshooting ease and plays a punch sound before its callback. MovePosSpwan moves
 * it to a target, then resets its rotation before its callback. CompleteAttack is cleared on
 * enable and disable.
 */
using DG.Tweening;
using UnityEngine;

public class B2Skill2 : MonoBehaviour
{
    public bool CompleteAttack = false;
    public Vector3 RotateAngle;
    private void OnEnable()
    {
        CompleteAttack = false;
    }
    private void OnDisable()
    {
        CompleteAttack = false;
    }
    public void Attack(Vector3 _target, float _duration, System.Action callback = null)
    {
        // This tween is not chained, so the tilt plays at the same time as the lift.
        transform.DORotate(RotateAngle, 0.1f);
        transform.DOMove(new Vector3(transform.position.x, transform.position.y + 1), 0.1f).OnComplete(() => 
        {
            transform.DOMove(_target, _duration).SetEase(Ease.OutBack).OnComplete(() => 
            {
                SoundController.PlaySoundEffect(SoundController.Instance.Punch1);
                callback?.Invoke();
            });
        });
    }
    public void MovePosSpwan(Vector3 _target, float _duration, System.Action callback = null)
    {
        transform.DOMove(_target, _duration).OnComplete(() =>
        {
            // The rotation resets only after the move ends, so the callback sees the object
            // upright.
            transform.DORotate(Vector3.zero, 0.1f).OnComplete(() => {
                callback?.Invoke();
            });
        });
    }
}
