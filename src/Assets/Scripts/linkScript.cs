/*
 * Positions a link sprite between two numbered objects and copies another object's child sprite
 * color.
 */
using UnityEngine;

public class linkScript : MonoBehaviour
{
    public void coloriser(GameObject go)
    {
        GetComponent<SpriteRenderer>().color = go.GetComponentInChildren<SpriteRenderer>().color;
    }
    public void init(GameObject oldGo, GameObject newGo){
        // Differing y values set the rotation's z component to 1, turning the link.
        if(oldGo.GetComponent<NumberObjectScript>().y != newGo.GetComponent<NumberObjectScript>().y){
           transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 1, transform.rotation.w); 
        }
        // Midpoint of both objects, e.g. x 0 and 4 give 2; z is fixed at -1.
        transform.position = new Vector3((oldGo.transform.position.x+newGo.transform.position.x)/2,(oldGo.transform.position.y+newGo.transform.position.y)/2,-1);       
    }
}
