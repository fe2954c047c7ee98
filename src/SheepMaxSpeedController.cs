using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** Controla a velocidade máxima do comportamento Flock baeado na distância do cão */
[RequireComponent(typeof(RunAwayInfo))]
[RequireComponent(typeof(FlockMemberSheep))]
public class SheepMaxSpeedController : MonoBehaviour {

	private RunAwayInfo runAwayInfo;
	private FlockMemberSheep flockMemberSheep;

	// recomendo não mexer na velocidade máxima, apenas na máxima
	public float minSheepMaxSpeed = 15;
	public float maxSheepMaxSpeed = 30;
	public float minSpeedDogDistance = 5;
	/// <summary>
	/// Must be smaller than minSpeedDogDistance: nearer means faster.
	/// </summary>
	public float maxSpeedDogDistance = 2;

	public float tickPeriod = 0.2f;

	// Use this for initialization
	void Start () {
		runAwayInfo = GetComponent<RunAwayInfo>();
		flockMemberSheep = GetComponent<FlockMemberSheep>();
		StartCoroutine(UpdateMaxSpeed());
	}

	// atualiza a velocidade das ovelhas a cada tickPeriod segundos
	// com um valor intermediário que deriva de sua distância
	// de um cão
	IEnumerator UpdateMaxSpeed() {
		while (true) {
			float distanceToDog = DistanceToDog();

			// A -1 (no dog in range) leaves the last speed set unchanged.
			if (distanceToDog > 0) {
				if (distanceToDog < maxSpeedDogDistance) {
					SetSheepSpeed(maxSheepMaxSpeed);
				}
				else if (distanceToDog > minSpeedDogDistance) {
					SetSheepSpeed(minSheepMaxSpeed);
				}
				else {
					// With the defaults, a distance of 3.5 gives a percent of 0.5 and a speed of
					// 22.5.
					float distancePercent = DogDistancePercent(distanceToDog);
					float speed = Mathf.Lerp(minSheepMaxSpeed, maxSheepMaxSpeed, distancePercent);
					SetSheepSpeed(speed);
				}
			}

			yield return new WaitForSeconds(tickPeriod);
		}
	}

	/** Valor de 0 a 1 representando o quanto a ovelha está de um cão
	    Valor de 1 significa que a ovelha está perto demais e deve correr na velocidade máxima
	    Valor de 0 significa que a ovelha está longe e deve correr na velocidade mínimA */
	public float DogDistancePercent(float distanceToDog) {
		// The bounds are reversed, so the result rises as the dog gets closer. Distances of 5 or
		// more give 0, and 2 or less give 1.
		return Mathf.InverseLerp(minSpeedDogDistance, maxSpeedDogDistance, distanceToDog);
	}

	private void SetSheepSpeed(float speed) {
		flockMemberSheep.maxSpeed = speed;
	}

	private float DistanceToDog() {
		return runAwayInfo.DistanceToClosest();
	}

}
