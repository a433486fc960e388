using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Radial quick-select of up to eight inventory items, one per WeaponWheelSlot, slot 0 at the top
/// going clockwise. Holding the wheel button opens it (touch players tap to open and close); the
/// stick, the movement keys or the touch position pick a slot, and letting go equips that slot's
/// item. Interact switches to edit mode, where the slot picked on closing takes the equipped item
/// instead; the picked slot previews it until then.
/// </summary>
public class WeaponWheel : MonoBehaviour
{
	public Hero hero;
	public List<WeaponWheelSlot> slots = new List<WeaponWheelSlot>();
	public GameObject wheel;
	public GUIText normalModeText;
	public GUIText editModeText;
	public WeaponWheelMode mode;
	public WeaponWheelSlot selectedSlot;
	public WeaponWheelSlotItem previewItem;
	public bool allowNewItems = true;
	public bool hasPressedDownToOpen;
	public bool wasHeld;
	public bool mobileShowWheel;
	public Vector2 mobileTouchPosition;
	public bool hiding;

	public bool IsActive()
	{
		return wheel.activeSelf;
	}

	public void Update()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}

		bool wantsWheel;
		if (hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
		{
			// Touch opens on the wheel button; MobileButtonArea clears mobileShowWheel to close.
			if (HeroInput.GetActionDown(MimAction.ShowWeaponWheel, hero))
			{
				mobileShowWheel = true;
			}
			wantsWheel = mobileShowWheel;
		}
		else
		{
			// The press has to be seen going down first, so a button still held after a reset
			// frame (GameInfo.ResetInputForThisFrame) does not open the wheel.
			bool held = HeroInput.GetAction(MimAction.ShowWeaponWheel, hero);
			if (held && !wasHeld)
			{
				hasPressedDownToOpen = true;
			}
			if (!held)
			{
				hasPressedDownToOpen = false;
			}
			wasHeld = held;
			wantsWheel = hasPressedDownToOpen;
		}

		if (!IsActive())
		{
			if (wantsWheel && hero.CanDoStuff() && Time.timeScale > 0f)
			{
				Show();
			}
			return;
		}

		if (!wantsWheel)
		{
			Hide();
			return;
		}

		if (HeroInput.GetActionDown(MimAction.Interact, hero))
		{
			SetMode((mode == WeaponWheelMode.Edit) ? default(WeaponWheelMode) : WeaponWheelMode.Edit);
		}

		Vector2 direction;
		if (hero.mobileButtonArea != null && hero.mobileInputType == MobileInputType.Touch)
		{
			direction = mobileTouchPosition;
		}
		else
		{
			direction = Vector2.zero;
			if (HeroInput.GetAction(MimAction.MoveRight, hero)) direction.x += 1f;
			if (HeroInput.GetAction(MimAction.MoveLeft, hero)) direction.x -= 1f;
			if (HeroInput.GetAction(MimAction.MoveUp, hero)) direction.y += 1f;
			if (HeroInput.GetAction(MimAction.MoveDown, hero)) direction.y -= 1f;
		}
		// Below half a unit counts as no direction, so the last pick holds while the stick rests.
		if (direction.x * direction.x + direction.y * direction.y > 0.25f)
		{
			SelectSlot(GetSlotFromDirection(direction));
		}
	}

	public void Show()
	{
		hiding = false;
		selectedSlot = null;
		previewItem = null;
		wheel.SetActive(true);
		SetMode(default(WeaponWheelMode));
	}

	/// <summary>
	/// Closing acts on the picked slot: equip its item, or in edit mode keep the preview as the
	/// slot's new item.
	/// </summary>
	public void Hide()
	{
		if (selectedSlot != null)
		{
			if (mode == WeaponWheelMode.Edit)
			{
				CommitPreview();
			}
			else if (selectedSlot.correspondingInventoryItem != null)
			{
				hero.inventory.Equip(selectedSlot.correspondingInventoryItem.gameObject, true);
			}
		}
		selectedSlot = null;
		mode = default(WeaponWheelMode);
		mobileShowWheel = false;
		wheel.SetActive(false);
		hiding = true;
	}

	public void SetMode(WeaponWheelMode newMode)
	{
		RestorePreview();
		mode = newMode;
		normalModeText.gameObject.SetActive(mode != WeaponWheelMode.Edit);
		editModeText.gameObject.SetActive(mode == WeaponWheelMode.Edit);
		if (selectedSlot != null)
		{
			WeaponWheelSlot slot = selectedSlot;
			selectedSlot = null;
			SelectSlot(slot);
		}
	}

	/// <summary>
	/// Eight slots 45 degrees apart: up is slot 0, right is slot 2, down slot 4, left slot 6.
	/// </summary>
	public WeaponWheelSlot GetSlotFromDirection(Vector2 direction)
	{
		float angle = (float)(System.Math.Atan2(direction.x, direction.y) * 180.0 / System.Math.PI);
		if (angle < 0f)
		{
			angle += 360f;
		}
		int index = Mathf.RoundToInt(angle / 45f) % 8;
		return slots[index % slots.Count];
	}

	public void SelectSlot(WeaponWheelSlot slot)
	{
		if (slot == selectedSlot)
		{
			return;
		}
		RestorePreview();
		selectedSlot = slot;
		if (mode == WeaponWheelMode.Edit && hero.inventory.equippedItem != null && hero.inventory.equippedItem.weaponWheelSlotItemPrefab != null)
		{
			// The slot's own item is hidden, not removed, so moving on puts it back.
			slot.origSlotItem = slot.slotItem;
			if (slot.origSlotItem != null)
			{
				slot.origSlotItem.gameObject.SetActive(false);
			}
			previewItem = CreateSlotItem(slot, hero.inventory.equippedItem);
			slot.slotItem = previewItem;
		}
	}

	public void RestorePreview()
	{
		if (previewItem == null)
		{
			return;
		}
		Destroy(previewItem.gameObject);
		previewItem = null;
		selectedSlot.slotItem = selectedSlot.origSlotItem;
		if (selectedSlot.slotItem != null)
		{
			selectedSlot.slotItem.gameObject.SetActive(true);
		}
		selectedSlot.origSlotItem = null;
	}

	/// <summary>
	/// The equipped item leaves any other slot it was in, and the picked slot's old item goes.
	/// </summary>
	public void CommitPreview()
	{
		if (previewItem == null)
		{
			return;
		}
		InventoryItem item = hero.inventory.equippedItem;
		foreach (WeaponWheelSlot slot in slots)
		{
			if (slot != selectedSlot && slot.correspondingInventoryItem == item)
			{
				ClearSlot(slot);
			}
		}
		if (selectedSlot.origSlotItem != null)
		{
			Destroy(selectedSlot.origSlotItem.gameObject);
		}
		selectedSlot.origSlotItem = null;
		selectedSlot.slotItem = previewItem;
		selectedSlot.correspondingInventoryItem = item;
		previewItem = null;
	}

	/// <summary>
	/// With no slot given the first empty one is used; nothing happens when the wheel is full or
	/// new items are held back (while a saved game restores its own slots).
	/// </summary>
	public void AddInventoryItemToWheel(InventoryItem item, WeaponWheelSlot slot)
	{
		if (!allowNewItems)
		{
			return;
		}
		if (slot == null)
		{
			foreach (WeaponWheelSlot emptySlot in slots)
			{
				if (emptySlot.correspondingInventoryItem == null)
				{
					slot = emptySlot;
					break;
				}
			}
		}
		if (slot != null)
		{
			InitSlotItemToSlot(slot, item);
		}
	}

	public void RemoveInventoryItemFromWheel(InventoryItem item)
	{
		foreach (WeaponWheelSlot slot in slots)
		{
			if (slot.correspondingInventoryItem == item)
			{
				ClearSlot(slot);
			}
		}
	}

	/// <summary>
	/// Puts the item in the given slot, replacing whatever the slot held.
	/// </summary>
	public void InitSlotItemToSlot(WeaponWheelSlot slot, InventoryItem item)
	{
		ClearSlot(slot);
		slot.weaponWheel = GetComponent<WeaponWheel>();
		slot.correspondingInventoryItem = item;
		if (item.weaponWheelSlotItemPrefab != null)
		{
			slot.slotItem = CreateSlotItem(slot, item);
		}
	}

	public void ClearSlot(WeaponWheelSlot slot)
	{
		if (slot.slotItem != null)
		{
			Destroy(slot.slotItem.gameObject);
		}
		slot.slotItem = null;
		slot.correspondingInventoryItem = null;
	}

	/// <summary>
	/// A slot item carries its local position for each of the eight slots.
	/// </summary>
	public WeaponWheelSlotItem CreateSlotItem(WeaponWheelSlot slot, InventoryItem item)
	{
		WeaponWheelSlotItem slotItem = ((GameObject)Instantiate(item.weaponWheelSlotItemPrefab)).GetComponent<WeaponWheelSlotItem>();
		slotItem.transform.parent = slot.transform;
		int index = slots.IndexOf(slot);
		slotItem.transform.localPosition = (index < slotItem.localPositions.Count) ? slotItem.localPositions[index] : Vector3.zero;
		return slotItem;
	}
}
