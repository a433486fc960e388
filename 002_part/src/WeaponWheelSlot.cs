/*
 * Keeps a weapon wheel slot's quantity label in sync and removes stray item visuals every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponWheelSlot : MonoBehaviour
{
	public WeaponWheel weaponWheel;
	public InventoryItem correspondingInventoryItem;
	public WeaponWheelSlotItem slotItem; // aka currentSlotItem 
	public WeaponWheelSlotItem origSlotItem;
	
	public void Update()
	{
		Consumable necronomicon = null; 

		// A quantity update needs a slot item with a label and, when an original item is kept, a
		// linked inventory item as well.
		if ((slotItem != null && slotItem.quantityText != null && origSlotItem == null) || (correspondingInventoryItem != null && slotItem != null && slotItem.quantityText != null && origSlotItem != null))
		{
			if (correspondingInventoryItem != null)
			{
				necronomicon = correspondingInventoryItem.gameObject.GetComponent<Consumable>();
                
				if (necronomicon != null)
				{
                    slotItem.quantityText.text = necronomicon.quantity.ToString();
                }
            }
            else if (weaponWheel.mode == WeaponWheelMode.Edit && weaponWheel.selectedSlot != null)
            {
                // Without a linked item, edit mode with a selected slot shows the quantity of the
                // hero's equipped item.
                necronomicon = weaponWheel.hero.inventory.equippedItem.GetComponent<Consumable>();
                
				if (necronomicon != null)
				{
                    slotItem.quantityText.text = necronomicon.quantity.ToString();
                }
            }
		}

        // Every child slot item other than the current and original ones is destroyed, so at most
        // those two remain; the local variable shadows the field, hence this.slotItem.
        foreach (Transform child in transform)
        {
            WeaponWheelSlotItem slotItem = child.GetComponent<WeaponWheelSlotItem>();
            
            if (slotItem != null && slotItem != this.slotItem && slotItem != origSlotItem)
			{
                Destroy(slotItem.gameObject);
            }
        }
	}
}
