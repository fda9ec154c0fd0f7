using UnityEngine;


/*
 * 
 * classe contenant des méthodes statics
 * 
 * */
public static class GameController {

	public static int nouvelleValeurRecherche(int score){
		int ret = 0;

		ret = Random.Range (1, 10);

		return ret;
	}



}
