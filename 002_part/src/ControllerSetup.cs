/*
 * Runs a controller-setup scene. Start collects the sixteen setup buttons into one ordered list
 * and disables the component. Begin clears the recorded key codes and axis names, passes this
 * object to ixreNex, turns the hero toward it, opens its conversation and starts a 1.15 second
 * zoom in. Finish re-enables the collider and calls ZoomOut, which starts the zoom back and
 * re-enables the camera container.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerSetup : MonoBehaviour 
{
	// BUTTONS / Axis
	public ControllerSetupButton up;
	public ControllerSetupButton down;
	public ControllerSetupButton left;
	public ControllerSetupButton right;

	public ControllerSetupButton select;
	public ControllerSetupButton start;

	public ControllerSetupButton triangle;
	public ControllerSetupButton circle;
	public ControllerSetupButton cross;
	public ControllerSetupButton square;

	public ControllerSetupButton l1;
	public ControllerSetupButton l2;
	public ControllerSetupButton l3;
	public ControllerSetupButton r1;
	public ControllerSetupButton r2;
	public ControllerSetupButton r3;

	public int currentIndex;

	public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();

	public List<KeyCode> keyCodes = new List<KeyCode>();
	public List<string> axisNames = new List<string>();

	public IxreNex ixreNex;

	public bool zoomingCamera;
	public bool zoomingIn;
	public SmoothStepHelper zoomSsh;
	public Vector3 cameraContainerOrigPosition;
	public Hero hero;
	public GameObject roomCenterPoint;

	public bool isXboxGamepad;
	
	public void Start() 
	{
		// Add buttons to the list of buttons with the correct index
		this.buttons.Add(up);
		this.buttons.Add(down);
		this.buttons.Add(left);
		this.buttons.Add(right);

		this.buttons.Add(select);
		this.buttons.Add(start);

		this.buttons.Add(triangle);
		this.buttons.Add(circle);
		this.buttons.Add(cross);
		this.buttons.Add(square);

		this.buttons.Add(l1);
		this.buttons.Add(l2);
		this.buttons.Add(l3);
		this.buttons.Add(r1);
		this.buttons.Add(r2);
		this.buttons.Add(r3);

		// Stays disabled until Begin re-enables it.
		this.GetComponent<ControllerSetup>().enabled = false;
	}

	public void Begin(Hero newHero)
	{
		// Cleared on every Begin so results from an earlier setup do not carry over.
		this.keyCodes.Clear();
		this.axisNames.Clear();

		// disable collider
		this.GetComponent<BoxCollider2D>().enabled = false;

		this.currentIndex = 0;
		ControllerSetup c = this.GetComponent<ControllerSetup>();

		this.ixreNex.PrepForControllerSetup(c);

		hero = newHero;
		this.hero.GetComponent<ObjectIsFlipping>().FlipTowardsX(this.ixreNex.transform.position.x);

		this.hero.currentConversation = c.ixreNex.conversation;
		(this.hero.currentConversation).enabled = true;

		this.zoomingCamera = true;
		this.zoomingIn = true;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);

		// Disabled while setup runs the zoom; ZoomOut turns it back on.
		this.hero.ui.cameraContainer.enabled = false;
		this.cameraContainerOrigPosition = this.hero.ui.cameraContainer.transform.position;

		c.enabled = true;
	}

	public void ZoomOut()
	{
		this.zoomingCamera = true;
		this.zoomingIn = false;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);

		hero.ui.cameraContainer.enabled = true;
	}

	public void Finish()
	{
		// reenable collider
		this.GetComponent<BoxCollider2D>().enabled = true;
		this.ZoomOut();
	}
	
	public void Update () 
	{
	}
}
