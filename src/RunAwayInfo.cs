using UnityEngine;

public class RunAwayInfo : MonoBehaviour
{
    public Transform[] runAwayFrom;
    /** Multiplicação do runAwayVector no calcDir */
    public float runAwayFactor = 1f;
    /** distancia máxima para uma ovelha se afastar do cão */
    public float runAwayDistance = 10f;
    /** aumento máximo das velocidades das ovelhas por medo */
    public float runAwayMaxSpeedBoost = 2f;

    private SheepMaxSpeedController maxSpeedController;

    private void Start() {
        maxSpeedController = GetComponent<SheepMaxSpeedController>();
    }

    /** * Vetor que representa a direção e intensidade com que a ovelha tenta se afastar dos cães */
    public Vector3 RunAwayVector() {
        Vector3 vector = Vector3.zero;
        // No dogs assigned means no push away.
        if (runAwayFrom.Length == 0) { return vector; }//não tem cão próximo?
        Transform closestRunAwayFrom = ClosestToRunFrom();
        // Null when no dog is closer than runAwayDistance.
        if (closestRunAwayFrom == null) { return vector; }//não tem cão próximo?

        float distance = Vector3.Distance(transform.position, closestRunAwayFrom.position);
        //está perto demais do cão => sente vontade de correr o mais rápido possível
        if (distance < runAwayDistance) {//o cão está por perto?
            // Never below 1, so a fleeing sheep always pushes at least at full runAwayFactor.
            float factor = SpeedBoost(distance);
            // Unit vector pointing from the dog toward the sheep.
            vector = -(closestRunAwayFrom.position - transform.position).normalized * factor * runAwayFactor;
        }
        return vector;
    }

    private float SpeedBoost(float distanceToDog) {
        // The percent is 0 to 1, so the boost ranges from 1 to runAwayMaxSpeedBoost. With a boost
        // of 2, a percent of 0.25 gives 0.5, which is raised to 1.
        return Mathf.Max(1, maxSpeedController.DogDistancePercent(distanceToDog) * runAwayMaxSpeedBoost);
    }

    /* pega a transform mais próxima de runAwayFrom distance é menor que closestDistance */
    public Transform ClosestToRunFrom() {
        // Starts at the range limit, so only dogs strictly inside runAwayDistance can be picked.
        float closestDistance = runAwayDistance;
        Transform returnTransform = null;
        foreach (Transform t in runAwayFrom) {
            float distance = Vector3.Distance(transform.position, t.position);
            if (distance < closestDistance) {
                closestDistance = distance;
                returnTransform = t;
            }
        }
        return returnTransform;
    }

    public float DistanceToClosest() {
        Transform closestRunAwayFrom = ClosestToRunFrom();
        // -1 means no dog within range.
        if (closestRunAwayFrom == null) { return -1; }
        return Vector3.Distance(transform.position, closestRunAwayFrom.position);
    }
}
