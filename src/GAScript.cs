using UnityEngine;
using UnityEngine.UI;

public class GAScript: MonoBehaviour 
{
	/// <summary>
	/// Inspector reference to the analytics component; this script adds no behaviour of its own.
	/// </summary>
	public GoogleAnalyticsV4 googleAnalytics;

	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
