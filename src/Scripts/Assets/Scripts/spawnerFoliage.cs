/*
 * Spawns two brush copies at x 8, y 0.4 in an endless loop. One gets an integer z from 3 to 5, and
 * the other a z between -0.2 and 0.7.
 */
using UnityEngine;
using System.Collections;
 
public class spawnerFoliage : MonoBehaviour {
  [SerializeField]
  GameObject brush;
 
  IEnumerator Start() {
      while(true)
      {
      // The integer `Random.Range` excludes its maximum, so the wait is always one second.
      yield return new WaitForSeconds(Random.Range(1,2));
	   spawnFoliage();
      }
  }
 
  void spawnFoliage() {
	Instantiate(brush, new Vector3(8f, 0.4f, Random.Range(3, 6)), transform.rotation);
    Instantiate(brush, new Vector3(8f, 0.4f, Random.Range(-0.2f, 0.7f)), transform.rotation);
  }
}
