using UnityEngine;

// classe pour la création d'un nombre.
// géré par GridScript dans generationGrille()
public class Number {

	const int CHANCE1 = 38;
	const int CHANCE2 = 95;

	public int val;

	public Number(){
	}

	public Number(Number n){
		val = n.val;
	}

	public Number(int n){
		val = n;
	}
	
	public void nouveauNombre(){
		// Random.Range(1,101) gives 1 to 100. Values 1 to 37 become 1 (37%) and values 38 to 100
		// become 2 (63%).
		val=Random.Range (1,101);

		if (val < CHANCE1) {
			val = 1;
		} else
			val = 2;
	}
}
