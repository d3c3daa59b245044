using UnityEngine;

/// <summary>
/// Draws the effect it sits on towards a target: after delay seconds the object speeds up by
/// acceleration per second toward the target, and once there it stops and raises OnReached. The
/// particles it emits trail behind it.
/// </summary>
public class ParticleAttractor : MonoBehaviour
{
    public Transform target;

    [SerializeField]
    private float delay = 0.25f;
    [SerializeField]
    private float startSpeed = 0f;
    [SerializeField]
    private float acceleration = 4000f;
    [SerializeField]
    private float arrivalDistance = 1f;

    public event System.Action OnReached;

    private float elapsed;
    private float speed;
    private bool reached;

    private void OnEnable()
    {
        elapsed = 0f;
        speed = startSpeed;
        reached = false;
    }

    private void LateUpdate()
    {
        if (target == null || reached)
        {
            return;
        }

        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }

        speed += acceleration * Time.deltaTime;
        Vector3 position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        transform.position = position;

        if (Vector3.Distance(position, target.position) <= arrivalDistance)
        {
            transform.position = target.position;
            reached = true;
            if (OnReached != null)
            {
                OnReached();
            }
        }
    }
}
