/*
 * Actions are numbered from 1, so GoBack is 2 and ExitGame is 3.
 */
using UnityEngine;

public enum IWM_Action {AdvanceToColumn = 1, GoBack, ExitGame};
