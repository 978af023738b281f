/*
 * Instantiates the track prefab every half second, forever, at a fixed world position with the
 * spawner's rotation.
 */
using UnityEngine;
using System.Collections;
 
public class SpawnerTracks : MonoBehaviour {
  [SerializeField]
  GameObject track;
 
  IEnumerator Start() {
      while(true)
      {
      yield return new WaitForSeconds(0.5f);
	  spawnTrack();
      }
  }
 
  void spawnTrack() {
	Instantiate(track, new Vector3(7, 0f, 2f), transform.rotation);
  }
}
