/*
 * Holds an inspector-set list of IWM_Column entries; Start does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class IWM_Manager : MonoBehaviour
{
	public List<IWM_Column> columns = new List<IWM_Column>();

	public IWM_Manager(){}
	public void Start()
	{
	}
}
