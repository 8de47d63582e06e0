/*
 * Tests the character screens: choosing lead and partner generals, the attribute button and
 * purchases, attack previews, unlocking general 1, skill upgrades and buying skill uses. Coin
 * checks follow one pattern. First an attempt without coins changes nothing. Then
 * UserManager.SaveMoney is called, and the price of the successful attempt is read from the
 * remaining money.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
	/// <summary>
	/// Builds a GeneraController with every reference its screen uses: an icon prefab with its
	/// sprites, five attribute rows and the buttons. It then activates the controller and steps
	/// once so its start code runs.
	/// </summary>
	static GeneraController OpenCharacterScreen()
	{
		GeneraController screen = Make<GeneraController>();
		GeneralIcon icon = Prefab<GeneralIcon>("icon");
		icon.bg = Child<UISprite>(icon, "bg");
		icon.head = Child<UISprite>(icon, "head");
		icon.lockSprite = Child<UISprite>(icon, "lock");
		icon.spriteChoosed = Child<UISprite>(icon, "choosed");
		screen.iconPrefab = icon.gameObject;
		screen.iconGrid = new GameObject("GenIconContent").AddComponent<UIGrid>();
		screen.centerOnChild = screen.iconGrid.gameObject.AddComponent<UICenterOnChild>();
		screen.bigHead = new GameObject("bighead").AddComponent<GenBigHead>();
		screen.bigHead.bigHead = Child<UISprite>(screen.bigHead, "sprite");
		screen.attContent = new GameObject("att").AddComponent<GeneralAttContent>();
		screen.attContent.lblGenDesc = Child<UILabel>(screen.attContent, "desc");
		screen.attContent.items = new List<GeneralAttItem>();
		for (int i = 0; i < 5; i++)
		{
			GeneralAttItem item = Child<GeneralAttItem>(screen.attContent, "item");
			item.progressBar = item.gameObject.AddComponent<UIProgressBar>();
			item.txtAtt = item.txtValue = Child<UILabel>(item, "label");
			screen.attContent.items.Add(item);
		}
		screen.attContent.btnAddAtt = new GameObject("add");
		screen.attContent.spriteBG = Child<UISprite>(screen.attContent, "bg");
		screen.btnChoose = new GameObject("choose");
		screen.btnFight = new GameObject("fight");
		screen.btnReturn = new GameObject("return");
		screen.gameObject.SetActive(true);
		Engine.Step();
		return screen;
	}

	[Fact]
	public void ChoosingAPairSetsBothGenerals()
	{
		StartGame();
		GeneraController screen = OpenCharacterScreen();

		// One icon per general, general 3 shown first, and no atlas for the unknown id 99.
		Assert.Equal(GeneralManager.GetGeneralList().Count, screen.iconGrid.GetChildList().Count);
		Assert.Equal(3, Globe.CurShowGeneralID);
		Assert.Null(GeneralManager.GetAtlas(99));
		screen.LoadNextCenterGen(1);
		Assert.Equal(4, Globe.CurShowGeneralID);
		// Cleared so the check below sees only the message posted by this choice, the name of
		// achievement 20 in colour markup.
		InformationManager.ClearInfo();
		Click(screen.btnChoose);
		Assert.Equal(3, UserData.curGeneralsID);
		Assert.Contains("[0071f1]" + GameConfig.dicAchievementID[20].name + "[-]", InformationManager.GetInfo());

		// Two steps on, choosing again makes general 5 the lead and moves 3 to partner.
		screen.LoadNextCenterGen(1);
		Click(screen.btnChoose);
		Assert.Equal(5, UserData.curGeneralsID);
		Assert.Equal(3, UserData.CurViceGeneralID);

		// Fight goes through the Loading scene with Chapter as its target.
		Click(screen.btnFight);
		Engine.Step();
		Assert.Equal("Chapter", Globe.loadName);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void TheAttributeButtonShowsFromChapterSixAndDoesNothingWithoutAGeneral()
	{
		StartGame();
		GeneralAttContent content = OpenCharacterScreen().attContent;
		Assert.False(content.btnAddAtt.activeSelf);
		UserData.maxPassChapterID = 6;
		content.SetGeneral(3);
		Assert.True(content.btnAddAtt.activeSelf);
		// An unknown general followed by a click must complete without throwing.
		content.SetGeneral(99);
		Click(content.btnAddAtt);
	}

	[Fact]
	public void PreviewsShowOneAttackAtATimeFromThePoolOrTheScene()
	{
		StartGame();
		// The pool and the inactive MainBullet and Wingman previews are registered under
		// ShowGeneral/<asset>/<asset><kind>, as SkillPool expects.
		SpawnPool pool = Make<SpawnPool>("SkillPool");
		pool.poolName = "SkillPool";
		pool.gameObject.SetActive(true);
		string asset = GeneralManager.GetGeneralModel(3).asset;
		foreach (string kind in new[] { "MainBullet", "Wingman" })
		{
			GameObject prefab = new GameObject(asset + kind);
			prefab.SetActive(false);
			Resources.Add("ShowGeneral/" + asset + "/" + asset + kind, prefab.transform);
		}
		SkillPool previews = Make<SkillPool>("previews");
		previews.gameObject.SetActive(true);
		previews.SetGeneral(3);
		// Skill 2 shows the Wingman preview alone; the spawned copy is compared without its
		// (Clone) suffix.
		previews.LoadSkill(2);
		Run(0.6f);
		List<Transform> shown = new List<Transform>();
		foreach (Transform t in previews.transform) if (t.gameObject.activeSelf) shown.Add(t);
		Assert.Single(shown);
		Assert.Equal(asset + "Wingman", shown[0].name.Replace("(Clone)", ""));
		// Ten alternating switches between skills 1 and 2 must raise no errors.
		for (int i = 0; i < 10; i++)
		{
			previews.LoadSkill(1 + i % 2);
			Run(0.6f);
		}
		Assert.Empty(Engine.Errors);

		SkillPlayer player = Make<SkillPlayer>("player");
		GameObject scenePreview = new GameObject(asset + "MainBullet");
		player.skillList = new List<GameObject> { scenePreview };
		player.gameObject.SetActive(true);
		Engine.Step();
		// A preview already in the scene list is activated directly. Switching to general 4 with
		// true loads its preview from Resources, and the scene object must survive, checked with
		// Unity's destroyed-aware comparison.
		player.SetGeneral(3);
		Assert.True(scenePreview.activeSelf);
		string other = GeneralManager.GetGeneralModel(4).asset;
		GameObject loaded = new GameObject(other + "MainBullet");
		loaded.SetActive(false);
		Resources.Add("ShowGeneral/" + other + "/" + other + "MainBullet", loaded);
		player.SetGeneral(4, true);
		Engine.Step();
		Assert.True(scenePreview != null);
	}

	[Fact]
	public void BuyingAnAttributeTakesItsPriceAndNeedsTheCoins()
	{
		StartGame();
		Globe.CurShowGeneralID = 3;
		AttriWindow window = Make<AttriWindow>();
		window.attIcons = new List<GenAttIcon>();
		for (int type = 1; type <= 5; type++)
		{
			GenAttIcon icon = Make<GenAttIcon>("att" + type);
			icon.attType = type;
			icon.haloSprite = icon.iconSprite = icon.gameObject.AddComponent<UISprite>();
			icon.spriteNum = new GameObject("num");
			icon.gameObject.SetActive(true);
			window.attIcons.Add(icon);
		}
		window.attItems = new List<GeneralAttItem>();
		window.lblPrice = new GameObject("price").AddComponent<UILabel>();
		window.btnBuy = new GameObject("buy");
		window.btnBuyAll = new GameObject("buyall");
		window.gameObject.SetActive(true);
		Engine.Step();
		float attack = GeneralManager.GetGeneralModel(3).attack;

		// Icon index 2 is attribute type 3. The first buy fails and the price reads 3000; then,
		// with 5000 coins, the attack rises by 100 and 5000 - 3000 leaves 2000.
		Click(window.attIcons[2].gameObject);
		Click(window.btnBuy);
		Assert.Equal(attack, GeneralManager.GetGeneralModel(3).attack);
		Assert.Equal("3000", window.lblPrice.text);

		UserManager.SaveMoney(5000);
		Click(window.btnBuy);
		Assert.Equal(attack + 100, GeneralManager.GetGeneralModel(3).attack);
		Assert.Equal(2000, UserData.Money);
	}

	[Fact]
	public void GeneralOneIsUnlockedForItsCoinsAndRefusedWithout()
	{
		StartGame();
		GeneraController screen = OpenCharacterScreen();
		UnlockZFPanel panel = Screen<UnlockZFPanel>(p => p.genController = screen);

		// Without coins the unlock is refused and the panel stays open. With 100000 the general
		// unlocks, all the coins go, the panel closes and the grid icon is refreshed.
		Click(panel.btnConfirm);
		Assert.False(GeneralManager.GetGenDataByGeneralID(1).canUse);
		Assert.True(panel.gameObject.activeSelf);

		UserManager.SaveMoney(100000);
		Click(panel.btnConfirm);
		Engine.Step();
		Assert.True(GeneralManager.GetGenDataByGeneralID(1).canUse);
		Assert.Equal(0, UserData.Money);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(1, Globe.CurShowGeneralID);
		Assert.True(screen.iconGrid.GetChildList().Find(t => t.name == "general1").GetComponent<GeneralIcon>().canUse);
	}

	[Fact]
	public void ASkillIsUpgradedForItsCoinsAndSavedAndRefusedWithout()
	{
		StartGame();
		Globe.CurShowGeneralID = 3;
		SkillDescrption desc = Screen<SkillDescrption>();
		desc.popWindow.skillContent = null;
		UserSkillData skill = SkillManager.GetCurrentGeneralSkill(3)[0];
		desc.RefreshSkillData(skill, 1);

		// Without coins no upgrade is staged in the pop window. With 5000, confirming raises the
		// skill to level 2, costs 1000, and the saved skill string holds the asserted entry.
		Click(desc.btnLevelup);
		Assert.Null(desc.popWindow.upgradeSkill);

		UserManager.SaveMoney(5000);
		desc.RefreshSkillData(skill, 1);
		Click(desc.btnLevelup);
		Click(desc.popWindow.btnConfirm);
		Assert.Equal(2, SkillManager.GetCurrentGeneralSkill(3)[0].Level);
		Assert.Equal(4000, UserData.Money);
		Assert.Contains("13102|1", DataManager.GetString("User_Skill_Data"));
	}

	[Fact]
	public void SkillUsesAreBoughtWithCoins()
	{
		StartGame();
		SkillBuyPopup popup = Screen<SkillBuyPopup>();
		// Setting exactly Skill_Price buys one use and leaves no money.
		Click(popup.btnBuy);
		Assert.Equal(Globe.Default_SkillAmount, UserData.SkillAmount);

		UserManager.SaveMoney(Globe.Skill_Price);
		Click(popup.btnBuy);
		Assert.Equal(Globe.Default_SkillAmount + 1, UserData.SkillAmount);
		Assert.Equal(0, UserData.Money);
	}
}
