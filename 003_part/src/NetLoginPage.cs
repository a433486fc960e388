/*
 * NetPage holding login form fields, two step panels, progress flags, a pinwheel, a transition
 * timer, a WWW request slot and server connection settings; it has no methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NetLoginPage : NetPage
{
	
	public Text usernameText;
	
	public Text passwordText;
	
	public GameObject step1;
	
	public GameObject step2;
	
	public bool formHasBeenSent;
	
	public bool loggingIn;
	
	public Image pinwheel;
	
	public SmoothStepHelper sshTransition;
	
	public WWW www;
	
	public Text step2Text;
	
	public string loginUrl;
	
	public string serverAddress;
	
	public int serverPort;
	
	public string serverPassword;

	public NetLoginPage(){}
}
