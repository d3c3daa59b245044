using UnityEngine;

/// <summary>
/// One scarab of a school (the parent object): it keeps away from close neighbours, turns with
/// their heading and towards their centre, and is pulled back towards the school when it strays
/// beyond schoolRadius. It keeps its height. SchoolOfScarabs draws it.
/// </summary>
public class BoidBehaviour : MonoBehaviour
{
    public float speed = 1f;
    public float maxSteer = 4f;
    public float neighbourRadius = 1f;
    public float separationDistance = 0.3f;
    public float separationWeight = 1.5f;
    public float alignmentWeight = 1f;
    public float cohesionWeight = 1f;
    public float schoolRadius = 2f;
    public float schoolWeight = 2f;

    private Vector3 velocity;

    void Start()
    {
        velocity = Flat(transform.forward);
        // A scarab facing straight up or down starts off in a random direction.
        if (velocity.sqrMagnitude < 0.0001f)
        {
            Vector2 direction = Random.insideUnitCircle;
            velocity = new Vector3(direction.x, 0f, direction.y);
        }
        velocity = velocity.normalized * speed;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime <= 0f)
            return;

        Vector3 steer = Vector3.ClampMagnitude(Flat(GetSteering()), maxSteer);
        velocity = Vector3.ClampMagnitude(velocity + steer * deltaTime, speed);
        if (velocity.sqrMagnitude < 0.0001f)
            return;

        transform.position += velocity * deltaTime;
        transform.rotation = Quaternion.LookRotation(velocity);
    }

    /// <summary>
    /// The sum of the three flocking pulls over the neighbours within neighbourRadius, plus the
    /// pull back to the school. The neighbours are the other boids of the same parent.
    /// </summary>
    private Vector3 GetSteering()
    {
        Vector3 position = transform.position;
        Vector3 separation = Vector3.zero;
        Vector3 alignment = Vector3.zero;
        Vector3 centre = Vector3.zero;
        int count = 0;

        Transform school = transform.parent;
        if (school != null)
        {
            foreach (BoidBehaviour other in school.GetComponentsInChildren<BoidBehaviour>())
            {
                if (other == this)
                    continue;
                Vector3 offset = position - other.transform.position;
                float distance = offset.magnitude;
                if (distance > neighbourRadius)
                    continue;
                count++;
                alignment += other.velocity;
                centre += other.transform.position;
                // The closer the neighbour, the harder the push away.
                if (distance < separationDistance && distance > 0.0001f)
                    separation += offset / (distance * distance);
            }
        }

        Vector3 steering = separation * separationWeight;
        if (count > 0)
        {
            alignment /= count;
            centre /= count;
            steering += (alignment - velocity) * alignmentWeight;
            steering += (centre - position) * cohesionWeight;
        }

        if (school != null)
        {
            Vector3 toSchool = school.position - position;
            float distance = Flat(toSchool).magnitude;
            if (distance > schoolRadius)
                steering += Flat(toSchool).normalized * (distance - schoolRadius) * schoolWeight;
        }
        return steering;
    }

    private static Vector3 Flat(Vector3 vector)
    {
        return new Vector3(vector.x, 0f, vector.z);
    }
}
