/*
 * Holds input name strings, plus helpers that report weapon-cycle input once per frame. The
 * helpers combine the PrevItem and NextItem actions with the mouse scroll wheel.
 */
using UnityEngine;

public class UserInput : MonoBehaviour
{
	public static string MoveLeft = "Move Left";
	public static string MoveRight = "Move Right";
    public static string Jump = "Jump";
	public static string Attack = "Attack";
	public static string Block = "Block";
	public static string Interact = "Interact";
	public static string EquipWeapon1 = "Equip Weapon #1";
	public static string EquipWeapon2 = "Equip Weapon #2";
	public static string EquipWeapon3 = "Equip Weapon #3";
	public static string EquipWeapon4 = "Equip Weapon #4";
	
	public static float Wheel()
	{
		// Positive values mean scrolling up and negative values mean scrolling down; zero means no
		// scroll this frame.
		return Input.GetAxis("Mouse ScrollWheel");
	}
    
    public static bool CycleWeaponUp(Hero hero)
    {
        // The action press works for any input, but scrolling counts only when the hero
        // CanUseKeyboard. Up maps to PrevItem, and down maps to NextItem.
        return 
            HeroInput.GetActionDown(MimAction.PrevItem, hero) || 
            (
                hero.CanUseKeyboard() && 
                Wheel() > 0
            );
            
    }
    
    public static bool CycleWeaponDown(Hero hero)
    {
        return HeroInput.GetActionDown(MimAction.NextItem, hero) ||
            (
                hero.CanUseKeyboard() && 
                Wheel() < 0
            );
    }
}
