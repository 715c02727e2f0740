/*
 * Runs queued callbacks one per frame, and only while `GameFactory.queueExecutable` is true. Each
 * queue entry holds a callback name at index 0 and its argument at index 1. Dispatching clears the
 * flag, so no further entry runs until the flag is set true again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Queue : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
        if (GameFactory.GetInstance().queueExecutable) {
            if (GameFactory.GetInstance().smartFoxCallBackQueue.Count > 0) {
                
                GameFactory.GetInstance().queueExecutable = false;
              
                // Only two names are handled. An entry with any other name is still removed at the
                // end without running anything.
                switch (GameFactory.GetInstance().smartFoxCallBackQueue[0][0]) {
                    case "smartCallbackJoinMemoryRoom":
                        SmartFoxCallBackExecutable.smartCallbackJoinMemoryRoom(GameFactory.GetInstance().smartFoxCallBackQueue[0][1]);
                        break;
                    case "smartCallbackJoinGame":
                        SmartFoxCallBackExecutable.smartCallbackJoinGame(GameFactory.GetInstance().smartFoxCallBackQueue[0][1]);
                        break;
                }
                GameFactory.GetInstance().smartFoxCallBackQueue.RemoveAt(0);
            }
        }
    }
}
