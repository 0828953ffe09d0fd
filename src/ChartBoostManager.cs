/*
 * Contains only an empty Start method.
 */
using UnityEngine;

public class ChartBoostManager : MonoBehaviour 
{
	void Start () 
	{
	}
}
