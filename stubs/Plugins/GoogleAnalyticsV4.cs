// Stand-in for the analytics plug-in's behaviour: an empty component, as no analytics run here.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour { }
