/*
 * Soccer game scene derived from LFGameScene, with an empty Start of its own.
 */
using UnityEngine;
using G;
using DG.Tweening;

public class LFSoccerGameScene : LFGameScene
{
	void Start() {
	}
}
