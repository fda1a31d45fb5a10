/*
 * Holds per-level data such as time, number and positions, plus a lazily created static instance
 * whose currentLevel carries the chosen level between scenes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelManager  {
	
	private static LevelManager instance;
	[HideInInspector()]
	public LevelManager currentLevel;
	public int Time;
	[HideInInspector()]
	public int LevelNumber;
	public PlayerPosition position;
	public DestinationPosition[] dPosition;
	
	//setting up instance
	private LevelManager(){}
	
	//get instance
	public static LevelManager Instance {
		
		get {
			if(instance == null){
				instance = new LevelManager();
			}
		
			return instance;
		}
	}
}
