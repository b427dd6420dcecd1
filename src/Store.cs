/*
 * Skin store screen, run as a state: the carousel asks this class for its cell count, content and
 * positions, and reports which cell is centred, which sets m_Index and refreshes the buy, select
 * and arrow buttons. Buying spends gems through PlayerManager, then unlocks the skin and switches
 * that cell's player material. Play equips the centred skin and loads the menu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Store : GState, IGCarauselDataSource, IGCarauselDelegate
{
	[SerializeField]
	private GameObject m_SelectButton;
	[SerializeField]
	private GButton m_BuyButton;
	[SerializeField]
	private Text m_PriceText;
	[SerializeField]
	private GCarouselView m_Carousel;
	[SerializeField]
	private GameObject m_LeftButton;
	[SerializeField]
	private GameObject m_RightButton;
	[SerializeField]
	private Light m_GameLight;
	[SerializeField]
	private GameObject m_Background;

	/// <summary>
	/// Index of the centred carousel cell. It is set only by OnCenterIndexChange and read by buy,
	/// play and UpdateUI.
	/// </summary>
	private int m_Index;

	public override void Enter(string stateName, bool animated = true)
	{
		base.Enter(stateName, animated);

		// A zero duration jumps straight to the player's equipped skin.
		m_Carousel.ScrollTo(PlayerManager.instance.skin, 0f);
		m_Carousel.Init();

		m_Background.SetActive(true);

		// A culling mask of 0 renders no layers, so the game light and main camera draw nothing
		// while the store is open.
		m_GameLight.cullingMask = 0;
		Camera.main.cullingMask = 0;
	}

	public override void OnKeyBack()
	{
		base.OnKeyBack();
		m_Manager.TransitionLoad("Menu");
	}

	public void OnButtonBuy()
	{
		int value = PlayerManager.instance.GetSkinPrice(m_Index);
		// The lambda reads m_Index when it runs, not when the button was pressed.
		PlayerManager.instance.ConsumeGem(value, () => {
			PlayerManager.instance.UnlockSkin(m_Index);
			UpdateUI();

			PlayerSkinCell playerObject= m_Carousel.GetPlayerByID(m_Index);
			playerObject.player.GetComponent<Player>().SetUnLockMaterial(true);
		}, null);
	}

	public void OnButtonPlay()
	{
		PlayerManager.instance.SetSkin(m_Index);
		m_Manager.TransitionLoad("Menu");
	}

	public void OnButtonLeft()
	{
		// Arrow presses are ignored while the carousel is being dragged.
		if(m_Carousel.dragging == false)
			m_Carousel.ScrollOffset(-1);
	}

	public void OnButtonRight()
	{
		if(m_Carousel.dragging == false)
			m_Carousel.ScrollOffset(1);
	}

	public int NumberOfCell(GCarouselView carousel)
	{
		return PlayerManager.instance.skins.Length;
	}

	public void ClearCell(GCarouselView carousel, GCarouselViewCell cell)
	{
		((PlayerSkinCell)cell).RemovePlayer();
	}

	public void UpdateCellPosition(GCarouselView carousel, GCarouselViewCell cell, float pos)
	{
		((PlayerSkinCell)cell).AnimateToPosition(pos);
	}

	public void UpdateCellContent(GCarouselView carousel, GCarouselViewCell cell, int index)
	{
		((PlayerSkinCell)cell).CheckAndSpawnPlayer(index);
	}

	public void OnCenterIndexChange(GCarouselView carousel, int index)
	{
		m_Index = index;

		UpdateUI();
	}

	private void UpdateUI()
	{
		if(PlayerManager.instance.SkinAvaiable(m_Index) == true)
		{
			m_SelectButton.SetActive(true);
			m_BuyButton.gameObject.SetActive(false);
		}
		else
		{
			int price = PlayerManager.instance.GetSkinPrice(m_Index);

			m_SelectButton.SetActive(false);
			m_BuyButton.gameObject.SetActive(true);

			// The button stays visible but disabled when gems are short, e.g. 40 gems against a
			// price of 50.
			m_BuyButton.interactable = PlayerManager.instance.gem >= price;
			m_PriceText.text = price.ToString();
		}

		// With 5 skins, the left arrow hides at index 0 and the right arrow at index 4.
		m_LeftButton.SetActive(m_Index > 0);
		m_RightButton.SetActive(m_Index < PlayerManager.instance.skins.Length - 1);
	}
}
