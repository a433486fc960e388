using UnityEngine;

/// <summary>
/// Sits on the caretaker; the first hero to walk into it starts the kidnapping cutscene.
/// </summary>
public class KidnappingTrigger : CutsceneTrigger
{
}
