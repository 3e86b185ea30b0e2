using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EnumTypes;

/** 
 * The main script that controls players and enemies in the game
 */

public class EntityManager : GameClass {
	//////MainVariables
	public EnemyEntity questGiverBase;
	public EnemyEntity bossBase;
	public EnemyEntity enemyBase;

	public List<GameObject> skeletons = new List<GameObject>(); //A list of every skeleton that should be active on the page
	public List<PlayerEntity> battleGoodPlayers = new List<PlayerEntity>(); //List of active players for the current battle
	public List<PlayerEntity> battleEvilPlayers = new List<PlayerEntity>(); //List of active players for the current battle
	//From the example state that good characters attack evil characters. In villain mode they switch places.

	public List<PlayerEntity> battleGoodPlayersPersistant = new List<PlayerEntity>(); //Protected list of fighters. Use this to delete everyone otherwise some in the list may be missed
	public List<PlayerEntity> battleEvilPlayersPersistant = new List<PlayerEntity>();

	public PlayerEntity[] goodPlayers; //Every current player character on this side. The first entitiy in the list is the base player entity
	public PlayerEntity[] evilPlayers;

	public PlayerEntity[] goodBosses; //List of bosses to spawn at certain player distances to fight
	public PlayerEntity[] evilBosses;

	public TowerEntity goodTower; //The tower to spawn at certain player distances
	public TowerEntity evilTower;

	public Skeleton sheepSkeleton; //When a player is converted to a sheep, this skeleton is used in conversion. It is shared
	public Skeleton devilSkeleton; //Devil and genie skeleton are used for the engineer when he turns into a tiny character. They are still unused
	public Skeleton genieSkeleton;

	public ProgressBar enemyHealthBar; //A universal health bar that can be set to the health of any enemy. The one at the top of the screen

	public FlyingCoin flyingCoin; //Coin that spawns periodically at random intervals
	public FlyingBomb flyingBomb;

	public List<PlayerEntity> allPlayers = new List<PlayerEntity>();
	public List<EnemyEntity> activeEnemies = new List<EnemyEntity>(); //List of every currently active enemy. Used for invididual refreshing as needed
	public List<PlayerEntity> activePlayers = new List<PlayerEntity>(); //List of every currently active player. Used for invididual refresh as needed

	private bool frozen = false;

	public Mascot goodMascot;
	public Mascot evilMascot;
	private Mascot activeMascot = null;

	public void CalculateBonuses(bool evil) {
		PlayerEntity[] playerToCheck = goodPlayers;
		if (evil) {
			playerToCheck = evilPlayers;
		}
			CalculateBonus(playerToCheck, evil);
	}
	public void CalculateBonus(PlayerEntity[] playerToCheck, bool evil) {
		int a;
		for (a = 0; a < playerToCheck.Length; a++) {
			if (playerToCheck[a].IsUnlocked()) {
				int b;
				// Rank bonuses are read from index 1. Rank count n applies ranks[1] to ranks[n],
				// so ranks needs at least n + 1 entries.
				for (b = 0; b < playerToCheck[a].GetRankNumber(); b++) {
					GetLevelManager().IncreaseBonusAmount(playerToCheck[a].ranks[b + 1], playerToCheck[a].GetRankBonusAmount(b + 1), evil);
				}
			}
		}
	}
	public void Reset() {
		int a;
		for (a = 0; a < goodPlayers.Length; a++) {
			goodPlayers[a].Reset();
		}
		for (a = 0; a < evilPlayers.Length; a++) {
			evilPlayers[a].Reset();
		}
		GetSaveManager().SaveData("EvilLastBoss", 0);
		GetSaveManager().SaveData("GoodLastBoss", 0);
		// Negative starts push the first quest giver to -75 + 100 = 25 and the first tower to -50
		// + 100 = 50. This keeps them clear of the first boss at 100.
		GetSaveManager().SaveData("EvilLastQuestGiver", -75); //To prevent a quest giver from appearing right after a boss. Moves them forward some
		GetSaveManager().SaveData("GoodLastQuestGiver", -75);
		GetSaveManager().SaveData("EvilLastTower", -50); //To prevent a tower appearing right when you walk into the tutorial
		GetSaveManager().SaveData("GoodLastTower", -50);
	}
	public void CheckAllPlayersForAchievements() {
		int levelCount = 0;
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			activePlayers[a].CheckLevelAchievement();
			levelCount = levelCount + activePlayers[a].GetLevel();
		}
		if (InVillainMode()) {
			GetAchievementManager().CompleteAchievement(AchievementID.AchievementEvilTotalLevels, levelCount);
		} else {
			GetAchievementManager().CompleteAchievement(AchievementID.AchievementGoodTotalLevels, levelCount);
		}
	}
	public void UnlockNextPlayerCharacter() {
		PlayerEntity playerToUnlock = GetNextPlayerCharacter();
		if(playerToUnlock != null) {
			playerToUnlock.Unlock(true);
		}
		GetUIManager().coreUI.UpdatePanel(); //This refreshes the active button state for purchasing a player character
	}
	public PlayerEntity GetNextPlayerCharacter() {
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			PlayerEntity playerToCheck = activePlayers[a];
			if (playerToCheck.IsPlayerPurchased() && playerToCheck.IsUnlocked() == false && a < activePlayers.Count) {
				return activePlayers[a];
			}
		}
		return null;
	}
	public void ApplyCheats() {
		if (GetCheatManager().GetCheatByID(CheatID.CheatBigHead).IsCheatActive()) { //Applied in the skeleton too
			int a;
			for (a = 0; a < activePlayers.Count; a++) {
				activePlayers[a].GetSkeleton().head.transform.localScale = new Vector3(2, 2, 2);
			}
		} else {
			int a;
			for (a = 0; a < activePlayers.Count; a++) {
				activePlayers[a].GetSkeleton().head.transform.localScale = new Vector3(1, 1, 1);
			}
		}
		{
			int a;
			for (a = 0; a < activePlayers.Count; a++) {
				activePlayers[a].GetSkeleton().ApplyCheats();
			}
		}
		if (GetCheatManager().GetCheatByID(CheatID.CheatTiny).IsCheatActive()) {
			
			int a;
			for (a = 0; a < activePlayers.Count; a++) {
				activePlayers[a].SetTiny(true);
				activePlayers[a].GetSkeleton().transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
		} else {

			int a;
			for (a = 0; a < activePlayers.Count; a++) {
				activePlayers[a].SetTiny(false);
				activePlayers[a].GetSkeleton().transform.localScale = new Vector3(1, 1, 1);
			}
		}
	}
	public void DestroyBattleLists() {
		int a;
		for (a = 0; a < battleGoodPlayersPersistant.Count; a++) {
			Destroy(battleGoodPlayersPersistant[a].gameObject);
		}
		for (a = 0; a < battleEvilPlayersPersistant.Count; a++) {
			Destroy(battleEvilPlayersPersistant[a].gameObject);
		}
		battleGoodPlayersPersistant.Clear();
		battleEvilPlayersPersistant.Clear();
		battleGoodPlayers.Clear();
		battleEvilPlayers.Clear();
	}
	private void Awake() {
		AddToSkeletonList(goodPlayers);
		AddToSkeletonList(evilPlayers); //Use the lists to collect the active skeletons on the page. They need setting up
		int a;
		for (a = 0; a < skeletons.Count; a++) {
			// Skeleton setup is added only where one is missing. GameEntity objects are always
			// linked to their skeleton.
			if (skeletons[a].GetComponent<Skeleton>() == null) {
				skeletons[a].AddComponent<Skeleton>();
				skeletons[a].GetComponent<Skeleton>().SetSkeleton();
			}

			if (skeletons[a].GetComponent<GameEntity>() != null) { //If it's an entity it needs the skeleton assigning
				skeletons[a].GetComponent<GameEntity>().skeleton = skeletons[a].GetComponent<Skeleton>();
			}
		}
		StartCoroutine(FlyingCoins()); //Make some coins fly across the screen. Pops 1 coin at random intervals. Used for a constant give, or with the pocket.
		StartCoroutine(FlyingBombs());
	}
	IEnumerator FlyingBombs() {
		yield return new WaitForSeconds(1);
		if (GetLevelManager().GetBonus(BonusID.BonusFlyingBomb) > 0) {
			// The first wait is 1 second, then 35 to 54 seconds more; Random.Range with float
			// bounds can return values up to 20. No bomb spawns while the bonus is 0, and only the
			// 1 second wait happens. Each run starts a new coroutine, so the loop goes on forever.
			yield return new WaitForSeconds(35 + Random.Range(0, 20));
			if (IsMainLocation()) {
				float xPosition = 4;
				if (InVillainMode()) {
					xPosition = -6;
				}
				Transform bomb = Instantiate(flyingBomb.transform, new Vector3(xPosition, 1.5f, 0), Quaternion.identity);
				bomb.eulerAngles = new Vector3(0, 0, 0);
				if (InVillainMode()) {
					// Turning the sprite 180 degrees on y mirrors it, so in villain mode it faces
					// the other way after spawning on the left at x = -6.
					bomb.eulerAngles = new Vector3(0, 180, 0);
				}
			}
		}
		StartCoroutine(FlyingBombs());
	}
	IEnumerator FlyingCoins() {
		yield return new WaitForSeconds(1);
		if (GetLevelManager().GetBonus(BonusID.BonusFlyingCoins) > 0) {
			// The coin bonus shortens the gap from 45–75 seconds to 23–38 seconds. The extra 1
			// second wait still comes first.
			yield return new WaitForSeconds(23 + Random.Range(0, 15));
		} else {
			yield return new WaitForSeconds(45 + Random.Range(0, 30));
		}
		if (IsMainLocation()) {
			float xPosition = 4;
			if (InVillainMode()) {
				xPosition = -6;
			}
			Transform coin = Instantiate(flyingCoin.transform, new Vector3(xPosition, 1.5f, 0), Quaternion.identity);
			coin.eulerAngles = new Vector3(0, 0, 0);
			if (InVillainMode()) {
				coin.eulerAngles = new Vector3(0, 180, 0);
			}
		}
		StartCoroutine(FlyingCoins());
	}

	public double GetTotalDPSWithoutPurchase(bool evil) {
		PlayerEntity[] playerToCheck = goodPlayers;
		if (evil) {
			playerToCheck = evilPlayers;
		}
		double totalDPS = 0;
		int b;
		for (b = 0; b < playerToCheck.Length; b++) {
			// This reads the purchased field directly, while GetTotalDPS calls
			// IsPlayerPurchased(); the main character is left out of both sums.
			if (playerToCheck[b].IsMain() == false && playerToCheck[b].purchased && playerToCheck[b].IsUnlocked()) {
				totalDPS = totalDPS + playerToCheck[b].GetDPS();
			}
		}
		return totalDPS;
	}
	public double GetTotalDPS(bool evil) {
		PlayerEntity[] playerToCheck = goodPlayers;
		if (evil) {
			playerToCheck = evilPlayers;
		}
		double totalDPS = 0;
		int b;
		for (b = 0; b < playerToCheck.Length; b++) {
			if (playerToCheck[b].IsMain() == false && playerToCheck[b].IsPlayerPurchased() && playerToCheck[b].IsUnlocked()) {
				totalDPS = totalDPS + playerToCheck[b].GetDPS();
			}
		}
		return totalDPS;
	}
	private void AddToSkeletonList(GameEntity[] entityToAdd) {
		int a;
		for (a = 0; a < entityToAdd.Length; a++) {
			skeletons.Add(entityToAdd[a].gameObject);
		}
	}
	public PlayerEntity GetPurchasableCharacter() {
		PlayerEntity nextCharacter = FindPlayerByEntity(EntityID.GoodNinja);
		if (InVillainMode()) {
			nextCharacter = FindPlayerByEntity(EntityID.EvilMinotaur);
		}
		return nextCharacter;
	}
	public void PurchaseEntity() {
		// The price of 500 gems is checked before anything is bought. Gems are only taken when the
		// character exists and is not yet purchased. The panel still refreshes either way.
		if (GetGameManager().GetGems() >= 500) {
			PlayerEntity nextCharacter = GetPurchasableCharacter();
			if(nextCharacter != null && !nextCharacter.IsPlayerPurchased()) {
				GetGameManager().AddGems(-500);
				nextCharacter.PurchasePlayer();
				GetSaveManager().SaveData(nextCharacter.entityID + "Unlocked", 1);
			}
			GetUIManager().coreUI.UpdatePanel();
		}
		else {
			GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);			
		}
	}
	public PlayerEntity FindPlayerByEntity(EntityID id) {
		int a;
		for (a = 0; a < allPlayers.Count; a++) {
			if (allPlayers[a].entityID == id) {
				return allPlayers[a];
			}
		}
		return null;
	}
	public bool IsPlayerPurchasedByEntityID(EntityID id) {
		PlayerEntity player = FindPlayerByEntity(id);
		if (player != null && player.IsPlayerPurchased()) {
			return true;
		}
		return false;
	}
	public void SaveLastBoss(int amount) {
		if (InVillainMode()) { //This saves off the boss and quest_giver distances
			GetSaveManager().SaveData("EvilLastBoss", amount);
		} else {
			GetSaveManager().SaveData("GoodLastBoss", amount);
		}
	}
	public int GetNextBossDistance() {
		if (InVillainMode()) {
			return GetSaveManager().GetSaveData("EvilLastBoss") + 100;
		}
		return GetSaveManager().GetSaveData("GoodLastBoss") + 100;
	}
	public void SaveLastQuestGiver(int amount) {
		if (InVillainMode()) {
			GetSaveManager().SaveData("EvilLastQuestGiver", amount);
		} else {
			GetSaveManager().SaveData("GoodLastQuestGiver", amount);
		}
	}
	public int GetNextQuestGiverDistance() {
		if (InVillainMode()) {
			return GetSaveManager().GetSaveData("EvilLastQuestGiver") + 100;
		}
		return GetSaveManager().GetSaveData("GoodLastQuestGiver") + 100;
	}
	public void SaveLastTower(int amount) {
		if (InVillainMode()) {
			GetSaveManager().SaveData("EvilLastTower", amount);
		} else {
			GetSaveManager().SaveData("GoodLastTower", amount);
		}
	}
	public int GetNextTowerDistance() {
		if (InVillainMode()) {
			return GetSaveManager().GetSaveData("EvilLastTower") + 100;
		}
		return GetSaveManager().GetSaveData("GoodLastTower") + 100;
	}
	public bool CheckForEvent() { //See if a boss needs to spawn or a quest giver or a tower
		int currentPosition = (int)GetGameManager().GetDistance();
		int nextBossDistance = GetNextBossDistance();
		int nextQuestGiverDistance = GetNextQuestGiverDistance();
		int nextTowerDistance = GetNextTowerDistance();
		// Events fire once the target distance is 4 or fewer units ahead, or already passed. Each
		// unit of distance is 2 world units on screen: 3 units ahead spawns at x = 6, or x = -6 in
		// villain mode. A boss waits while the army travels or swaps, as the refresh at the end
		// would remove it and leave boss mode on with no boss.
		if (nextBossDistance - currentPosition <= 4 && !GetLevelManager().IsTravelling() && !GetGameManager().IsSwapping()) {
			// The boss is checked first and returns at once, so a quest giver or tower due at the
			// same distance waits for a later call. The boss distance is not saved here; that
			// happens in RemoveEnemyEntity when the boss dies.
			GetGameManager().SetBossMode();
			float xPosition = (nextBossDistance - currentPosition) * 2;
			if (InVillainMode()) {
				xPosition = xPosition * -1;
			}
			AddBoss(new Vector3(xPosition, 0, 0), nextBossDistance);
			GetUIManager().coreUI.UpdateModeText();
			GetUIManager().coreUI.UpdateMenuButtons();
			return true; //If true the event will stop (no more stack behaviour)
		}
		if (nextQuestGiverDistance - currentPosition <= 4) {
			if (!GetQuestManager().IsQuestActive()) { //Don't spawn quest givers when a quest is already active
				float xPosition = (nextQuestGiverDistance - currentPosition) * 2;
				if (InVillainMode()) {
					xPosition = xPosition * -1;
				}
				AddQuestGiver(new Vector3(xPosition, 0, 0));
				// Saving the current target makes the next one exactly 100 units later. Example:
				// the last save was 25, so the giver appears at 125, 125 is saved, and the next is
				// due at 225.
				SaveLastQuestGiver(GetNextQuestGiverDistance());
				return true;
			} else {
				// Advancing the save even when nothing spawns stops the same overdue giver from
				// firing on every check.
				SaveLastQuestGiver(GetNextQuestGiverDistance()); //Skip this quest giver if they get triggered while one is active
			}
		}
		if (nextTowerDistance - currentPosition <= 4) {
			float xPosition = (nextTowerDistance - currentPosition) * 2;
			if (InVillainMode()) {
				xPosition = xPosition * -1;
			}
			// Towers only spawn with more than one perk. Otherwise the slot is still used up so it
			// does not keep firing.
			if (GetPerkManager().GetPerkCount() > 1) {
				AddTower(new Vector3(xPosition, 0, 0));
				SaveLastTower(GetNextTowerDistance());
				return true;
			} else {
				SaveLastTower(GetNextTowerDistance());
			}
		}
		return false;
	}

	public void AddQuestGiver(Vector3 newPosition) {
		Transform newEnemy = Instantiate<Transform>(questGiverBase.transform, newPosition, Quaternion.identity);
		EnemyEntity enemyEntity = newEnemy.GetComponent<EnemyEntity>();
		// Enemy numbers are 1-based and match list position. The save slot uses the new Count,
		// which equals that number.
		enemyEntity.Initialize(activeEnemies.Count + 1, false, 0);
		activeEnemies.Add(enemyEntity); //Save off the enemy type so it can be correctly restored
		SaveEnemyType(activeEnemies.Count, (int)enemyEntity.enemyID);
	}
	public void AddTower(Vector3 newPosition) {
		TowerEntity theTower = goodTower;
		if (InVillainMode()) {
			theTower = evilTower;
		}
		Transform newTower = Instantiate<Transform>(theTower.transform, newPosition, Quaternion.identity);
		EnemyEntity enemyEntity = newTower.GetComponent<EnemyEntity>();
		enemyEntity.Initialize(activeEnemies.Count + 1, false, 0);
		activeEnemies.Add(enemyEntity);
		// Only slots 1 to 3 are ever restored or have their positions saved, so types saved in
		// slot 4 or higher are never read back.
		SaveEnemyType(activeEnemies.Count, (int)enemyEntity.enemyID); //Save off the enemy type so it can be correctly restored
	}
	public Skeleton GetFirstPlayerSkeleton(bool evil) {
		if (evil) {
			return evilPlayers[0].GetSkeleton();
		}
		return goodPlayers[0].GetSkeleton();
	}
	/// <summary>
	/// Both lists are copied into the persistent lists because BattleDie removes fighters from the
	/// live lists as they fall.
	/// </summary>
	public void CreateBattleEntities() { //Create all the entities for the battle at a location. Done at the beginning of a battle so both labels are used
		CreateSide(ref battleEvilPlayers, true);
		CreateSide(ref battleGoodPlayers, false);
		int a;
		for (a = 0; a < battleEvilPlayers.Count; a++) {
			battleEvilPlayersPersistant.Add(battleEvilPlayers[a]);
		}
		for (a = 0; a < battleGoodPlayers.Count; a++) {
			battleGoodPlayersPersistant.Add(battleGoodPlayers[a]);
		}
	}
	private void CreateSide(ref List<PlayerEntity> fighters, bool evil) {
		PlayerEntity[] playerToCheck = goodPlayers;
		float playerXModifier = -0.4f;
		float xPosition = 0;
		if (evil) {
			playerXModifier = 0.4f;
			xPosition = 4;
			playerToCheck = evilPlayers;
		}
		int count = 0;
		float yPosition = 0;
		int a;
		for (a = 0; a < playerToCheck.Length; a++) {
			if (playerToCheck[a].IsUnlocked()) {
				// Rows cycle through y = 0, -1, -2 while x keeps stepping by 0.4. Example: the
				// fourth fighter, count 3, sits at y = 0 and x = 1.2 on the evil side, or -1.2 on
				// the good side.
				yPosition = (count % 3) * -1; //Offset one after the other veritically
				Vector3 characterPosition = new Vector3(xPosition + (playerXModifier * count), yPosition, 0);
				Transform newPlayer = Instantiate<Transform>(playerToCheck[a].transform, characterPosition, Quaternion.identity);
				PlayerEntity playerScript = newPlayer.GetComponent<PlayerEntity>();
				playerScript.InitializeForBattle(count); //No player manager required in battle
				fighters.Add(playerScript);
				count++;
			}
		}
	}
	public List<PlayerEntity> GetListOfUnlockedHeroes(bool evil) {
		PlayerEntity[] playerToCheck = goodPlayers;
		if (evil) {
			playerToCheck = evilPlayers;
		}
		List<PlayerEntity> unlockedHeroes = new List<PlayerEntity>();
		int i;
		for (i = 1; i < playerToCheck.Length; i++) {
			// Index 0, the main character, is skipped. The two listed IDs are always included,
			// even when locked.
			if (playerToCheck[i].entityID == EntityID.EvilCyclops | playerToCheck[i].entityID == EntityID.GoodAdventurer) {
				unlockedHeroes.Add(playerToCheck[i]);
			} else if (playerToCheck[i].IsUnlocked()) {
				unlockedHeroes.Add(playerToCheck[i]);
			}
		}
		return unlockedHeroes;
	}
	public void StopBattleMovement() {
		int a;
		for (a = 0; a < battleGoodPlayers.Count; a++) {
			battleGoodPlayers[a].StopCharge();
		}
		for (a = 0; a < battleEvilPlayers.Count; a++) {
			battleEvilPlayers[a].StopCharge();
		}
	}
	public bool BattleDie(bool evil) {
		if (evil) {
			if (battleEvilPlayers.Count > 0) {
				// When this side is set to win, its last fighter is never killed. That lets the
				// scripted outcome finish instead of leaving both sides empty.
				if(GetLevelManager().EvilVictory() && battleEvilPlayers.Count == 1) { //Don't let the battle get stuck, so keep as below
					// Do nothing
				} else {
					PlayerEntity playerToDie = battleEvilPlayers[Random.Range(0, battleEvilPlayers.Count)];
					playerToDie.BattleDie();
					// Only the live battle list shrinks. The fighter stays in the persistent list,
					// so DestroyBattleLists can still destroy its object.
					battleEvilPlayers.Remove(playerToDie);
				}
			}
		} else {
			if (battleGoodPlayers.Count > 0) {
				if(!GetLevelManager().EvilVictory() && battleGoodPlayers.Count == 1) {
					// Do nothing
				} else {
					PlayerEntity playerToDie = battleGoodPlayers[Random.Range(0, battleGoodPlayers.Count)];
					playerToDie.BattleDie();
					battleGoodPlayers.Remove(playerToDie);
				}
			}
		}
		if (evil) {
			if (battleEvilPlayers.Count == 0) { //Return when all players are dead
				return true;
			}
		} else {
			if (battleGoodPlayers.Count == 0) {
				return true;
			}
		}
		return false;
	}
	public void CreatePlayerEntities() { //A list of all the entities to show on the screen, based on purchased and unlocked. Evil players are correctly determined with Villain Mode
		PlayerEntity[] playerToCheck = goodPlayers;
		float playerXModifier = -0.4f;
		if (InVillainMode()) {
			playerXModifier = 0.4f;
			playerToCheck = evilPlayers;
		}
		int count = 0;
		float yPosition = 0;
		int a;
		for (a = 0; a < playerToCheck.Length; a++) {
			// Only purchase is checked here, so locked but purchased heroes are also created.
			// activePlayers[0] must stay the first array entry, because GetPrimaryPlayer depends
			// on it.
			if (playerToCheck[a].IsPlayerPurchased()) {
					yPosition = (count % 3) * -1; //Offset one after the other veritically
					Vector3 characterPosition = new Vector3(playerXModifier * count, yPosition, 0);
					Transform newPlayer = Instantiate<Transform>(playerToCheck[a].transform, characterPosition, Quaternion.identity);
					PlayerEntity playerScript = newPlayer.GetComponent<PlayerEntity>();
					playerScript.GetSkeleton().LinkPlayerEntity(playerScript);
					// Active player numbers are 1-based, in the order of creation.
					playerScript.Initialize(count + 1);
					activePlayers.Add(playerScript);
					count++;
			}
		}
		if (IsMainLocation()) {
			PositionMascot(InVillainMode());
		}
		// Cheats are applied after creation, because new copies start at the prefab's scale.
		ApplyCheats();
		PlayersUpdated();
	}
	public void PositionMascot(bool evil) {
		// Any old mascot is removed first, even when the bonus is now 0, so turning the bonus off
		// hides it.
		if (activeMascot != null) {
			Destroy(activeMascot.gameObject);
			activeMascot = null;
		}
		if(GetLevelManager().GetBonus(BonusID.BonusMascot) == 0) {
			return;
		}
		Mascot mascotToCheck = goodMascot;
		PlayerEntity[] playerToCheck = goodPlayers;
		float playerXModifier = -0.4f;
		if (evil) {
			playerXModifier = 0.4f;
			mascotToCheck = evilMascot;
			playerToCheck = evilPlayers;
		}
		int count = 0;
		float yPosition = 0;
		int a;
		for (a = 0; a < playerToCheck.Length; a++) {
			if (playerToCheck[a].IsPlayerPurchased() && playerToCheck[a].IsUnlocked()) {
				yPosition = (count % 3) * -1; //Offset one after the other veritically
				count++;
			}
		}
		// The mascot takes the next slot after the last purchased and unlocked hero. Example: 4
		// heroes put it at x = 1.6 and row (4 % 3) * -1 = -1.
		yPosition = (count % 3) * -1;
		Vector3 characterPosition = new Vector3(playerXModifier * count, yPosition, 0);
		Transform newMascot = Instantiate<Transform>(mascotToCheck.transform, characterPosition, Quaternion.identity);
		activeMascot = newMascot.GetComponent<Mascot>();
		activeMascot.Initialize();
	}
	public void AddBoss(Vector3 newPosition, int nextEventDistance) {
		Transform newEnemy = Instantiate<Transform>(bossBase.transform, newPosition, Quaternion.identity);
		BossEntity enemyEntity = newEnemy.GetComponent<BossEntity>();
		enemyEntity.Initialize(activeEnemies.Count + 1, false, 0);
		GetUIManager().coreUI.SetBossNameText(enemyEntity.entityName);
		GetUIManager().coreUI.SetBossIcon(enemyEntity.GetSkeleton());
		// The location at the boss distance links the boss to a battle. When that location has a
		// second one, it is linked too.
		enemyEntity.linkedLocation = GetLevelManager().GetLocationByDistance(nextEventDistance, InVillainMode()); //Determine location association for battle
		if (enemyEntity.linkedLocation != null && enemyEntity.linkedLocation.secondLocation != null) { //Get a second battle location if there is a third boss
			enemyEntity.linkedLocation2 = enemyEntity.linkedLocation.secondLocation;
		}
		activeEnemies.Add(enemyEntity);
		SaveEnemyType(activeEnemies.Count, (int)enemyEntity.enemyID);
	}
	public void ResetPlayers() {
		DestroyPlayers();
		CreatePlayerEntities();
	}
	private void RefreshGame() { //Used by game manager for a major refresh
		frozen = false;
		DestroyEnemies();
		DestroyPlayers();
		DestroyBattleLists();
		CreatePlayerEntities();
		UnFreezeEnemies();
		GetLevelManager().ExitDoubleMode();
		GetLevelManager().RefreshLocationList();
		if (IsMainLocation()) {
			RestoreEnemies();
		} else { //This is used when starting with a battle, saves off all the enemies spawning
			if (IsBattleLocation()) {
				CreateBattleEntities();
			}
			GetPrimaryPlayer().transform.position = GetLevelManager().activeLocation.startPosition;
		}
		// A next distance of exactly 100 means the stored value is 0, the default, so the -75 /
		// -50 offsets from Reset are applied again.
		if (GetNextQuestGiverDistance() == 100) { //Hack away when it goes wrong so you don't have to reset
			SaveLastQuestGiver(-75);
		}
		if (GetNextTowerDistance() == 100) {
			SaveLastTower(-50);
		}
		// This skips quest giver slots that are already behind the current distance, so none spawn
		// behind the player after a reload.
		while (GetNextQuestGiverDistance() < GetGameManager().GetDistance()) {
			SaveLastQuestGiver(GetNextQuestGiverDistance());
		}
		GetLevelManager().StartMoving();
	}
	public void FreezeEnemies() {
		frozen = true;
		int a;
		for (a = 0; a < activeEnemies.Count; a++) {
			activeEnemies[a].SetFrozen(true);
		}
	}
	public void UnFreezeEnemies() {
		frozen = false;
		int a;
		for (a = 0; a < activeEnemies.Count; a++) {
			activeEnemies[a].SetNotFrozen();
		}
	}
	private void DestroyEnemies() {
		int a;
		for (a = 0; a < activeEnemies.Count; a++) {
			Destroy(activeEnemies[a].gameObject);
		}
		activeEnemies.Clear();
	}
	private void DestroyPlayers() {
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			Destroy(activePlayers[a].gameObject);
		}
		if(activeMascot != null) {
			Destroy(activeMascot.gameObject);
			activeMascot = null;
		}
		activePlayers.Clear();
	}
	public PlayerEntity GetPrimaryPlayer() {
		return activePlayers[0]; //Main player is the first in the active list
	}
	public PlayerEntity GetPlayerEntityByOrder(int number) {
		if (number >= 0 && number < activePlayers.Count && activePlayers[number] != null) {
			return activePlayers[number];
		}
		return null;
	}

	public void MainPlayerTap() {
		GetPrimaryPlayer().AttackEnemy();
	}
	public void UnlockPrimaryCharacter() {
		GetSaveManager().SaveData(evilPlayers[0].entityID + "Unlocked", 1);
		GetSaveManager().SaveData(goodPlayers[0].entityID + "Unlocked", 1);
	}
	public void Initialize() {
		GetGameManager().refreshGame += RefreshGame;
		// After a reload with distance ahead of the saved boss, this steps the save forward in 100
		// steps until the next boss is ahead. Example: save 200 and distance 450 go to 300, then
		// 400; the next boss is then at 500.
		while (GetNextBossDistance() < GetGameManager().GetDistance()) { //Backfill a new boss with what is assumed was beaten to bring them up to spec
			SaveLastBoss(GetNextBossDistance());
		}
		allPlayers.Clear();
		int a;
		for (a = 0; a < goodPlayers.Length; a++) {
			allPlayers.Add(goodPlayers[a]);
		}
		for (a = 0; a < evilPlayers.Length; a++) {
			allPlayers.Add(evilPlayers[a]);
		}
		UnlockPrimaryCharacter(); //Unlock the first character in each list as a matter of course (which are the main ones if the player will need to start the game over again later)
		CreatePlayerEntities();
		GetUIManager().coreUI.SetButtons();
	}
	public void AddEnemy(Vector3 newPosition, bool start, int newEnemyID) { //ID needs passing in as it could be an area boss
		Transform newEnemy = Instantiate<Transform>(enemyBase.transform, newPosition, Quaternion.identity);
		EnemyEntity enemyEntity = newEnemy.GetComponent<EnemyEntity>();
		enemyEntity.Initialize(activeEnemies.Count + 1, false, newEnemyID);
		activeEnemies.Add(enemyEntity);
		if (frozen == true) {
			enemyEntity.SetFrozen(true);
		}
		SaveEnemyType(activeEnemies.Count, (int)enemyEntity.enemyID);
	}
	public void SaveEnemyType(int enemyNo, int enemyType) { //Used for when a user closes the page part way through a level. The same enemies are then restored
		if (InVillainMode()) {
			GetSaveManager().SaveData("EvilEnemyType" + enemyNo, enemyType);
		} else {
			GetSaveManager().SaveData("GoodEnemyType" + enemyNo, enemyType);
		}
	}
	public int GetEnemyType(int enemyNo) {
		if (InVillainMode()) {
			return GetSaveManager().GetSaveData("EvilEnemyType" + enemyNo);
		}
		return GetSaveManager().GetSaveData("GoodEnemyType" + enemyNo);
	}
	public void EnemyStopped(int newEnemyNumber) { //A signal from an enemy if they stop and the game needs to respond
		if (newEnemyNumber == 1) {
			GetLevelManager().StopMoving();
		}
	}
	public float GetEnemyPosition(int enemyNo) {
		if (InVillainMode()) {
			return GetSaveManager().GetSaveDataFloat("EvilEnemy" + enemyNo);
		}
		return GetSaveManager().GetSaveDataFloat("GoodEnemy" + enemyNo);
	}
	public void RestoreEnemies() { //When a user restarts a level this is for saving off the level and opening back up where they were
		RestoreEnemy(1);
		RestoreEnemy(2);
		RestoreEnemy(3);
		// A restore that brings back no enemies (every saved position is 0) starts a fresh random
		// group, so the main location is never left empty.
		if (activeEnemies.Count == 0) {
			CreateRandomGroup();
		}
	}
	public void RestoreEnemy(int number) {
		int restoreType = GetEnemyType(number);
		float xPosition = GetEnemyPosition(number);
		// A position of exactly 0 marks an empty slot, as written by LateUpdate. An enemy really
		// standing at x = 0 would not be restored.
		if (xPosition != 0) {
			if (restoreType == (int)EnemyID.QuestGiver) {
				if (GetQuestManager().IsQuestActive()) {
					// A quest giver cannot return while a quest is running, so a regular enemy
					// takes its place.
					AddEnemy(new Vector3(xPosition, 0, 0), true, 0); //For respawn of this type, the ones left behind if a user exits a page
				} else {
					AddQuestGiver(new Vector3(xPosition, 0, 0));
				}
			} else if (restoreType == (int)EnemyID.Tower) {
				if (GetPerkManager().GetPerkCount() > 1) {
					AddTower(new Vector3(xPosition, 0, 0));
				} else {
					AddEnemy(new Vector3(xPosition, 0, 0), true, restoreType);
				}
			} else {
				AddEnemy(new Vector3(xPosition, 0, 0), true, restoreType);
			}
		}
	}
	public void CreateRandomGroup() {
		// The upper bound of Random.Range is exclusive for ints, so this gives 1 to 3 enemies.
		// That makes the enemyCount > 0 branch always true.
		int enemyCount = Random.Range(1, 4);
		int modifier = 1;
		if (InVillainMode()) {
			modifier = -1;
		}
		if (enemyCount > 0) {
			AddEnemy(new Vector3(5 * modifier, 0, 0), false, 0);
		}
		if (enemyCount > 1) {
			AddEnemy(new Vector3(6 * modifier, 0, 0), false, 0);
		}
		if (enemyCount > 2) {
			AddEnemy(new Vector3(7 * modifier, 0, 0), false, 0);
		}
	}
	public void RemoveEnemyEntity(int number) {
		if (IsMainLocation()) {
			// The number is 1-based, hence the -1. The enemy is looked up before removal, so the
			// boss and tower checks still see it.
			EnemyEntity enemyEntity = activeEnemies[number - 1];
			BossEntity bossEntity = enemyEntity.GetComponent<BossEntity>();
			if (bossEntity != null) {
				GetGameManager().FinishBossMode();
				// The reward checks run before SaveLastBoss moves the next boss 100 further on, so
				// the count here excludes the boss just killed. The else-if chain gives at most
				// one reward per kill.
				if(CheckBossKill(4)) {
					GetGameManager().AddUnearnedBossPoints(25, InVillainMode());
				} else if (CheckBossKill(9)) {
					GetGameManager().AddGems(10);
				} else if (CheckBossKill(16)) {
					GetItemManager().GetBossKillItem().AddItemQuantity(1, InVillainMode());
				}
				SaveLastBoss(GetNextBossDistance());
			}
			activeEnemies.RemoveAt(number - 1);
			// CheckForEvent only runs when the last enemy dies. A true result means it spawned a
			// boss, giver or tower instead of a random group.
			if (activeEnemies.Count == 0 && CheckForEvent() == false) {
				CreateRandomGroup();
			}
			// This renumbers the enemies left after removal so that number 1 is again the front
			// enemy, and saves each type under its new number for a reload. EnemyStopped relies on
			// the numbers, since only number 1 halts movement.
			RefreshEntityNumbers();
			if (enemyEntity.GetComponent<TowerEntity>() == null) { //Towers run off a timer instead
				GetLevelManager().StartMoving();
			}
		}
	}
	public void RefreshEntityNumbers() { //If moving middle -> forward, this makes sure the forward one ranks itself correctly
		int a;
		for (a = 0; a < activeEnemies.Count; a++) {
			activeEnemies[a].SetEntityNumber(a + 1);
			SaveEnemyType(a + 1, (int)activeEnemies[a].enemyID);
		}
	}
	public EnemyEntity GetFirstActiveEnemy() {
		if (activeEnemies.Count > 0) {
			return activeEnemies[0];
		}
		return null;
	}
	public int GetAcitveHeroNumber() {
		int heroNumber = 0;
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			if (activePlayers[a].IsUnlocked()) {
				heroNumber++;
			}
		}
		return heroNumber;
	}
	public void SaveEnemyPosition(int enemyNo, float xPosition) {
		if (InVillainMode()) {
			GetSaveManager().SaveDataFloat("EvilEnemy" + enemyNo, xPosition);
		} else {
			GetSaveManager().SaveDataFloat("GoodEnemy" + enemyNo, xPosition);
		}
	}
	/// <summary>
	/// Slots 1 to 3 are overwritten every frame, and empty slots get 0, so stale positions from
	/// earlier enemies cannot be restored.
	/// </summary>
	private void LateUpdate() { //Continually save off the position so if the user leaves unannounced it can be resumed at the same time
		if (IsMainLocation() == true) {
			if (activeEnemies.Count > 0) {
				SaveEnemyPosition(1, activeEnemies[0].transform.position.x);
			} else {
				SaveEnemyPosition(1, 0);
			}
			if (activeEnemies.Count > 1) {
				SaveEnemyPosition(2, activeEnemies[1].transform.position.x);
			} else {
				SaveEnemyPosition(2, 0);
			}
			if (activeEnemies.Count > 2) {
				SaveEnemyPosition(3, activeEnemies[2].transform.position.x);
			} else {
				SaveEnemyPosition(3, 0);
			}
		}
	}
	public void PlayersUpdated() {
		GetCameraManager().UpdateCamera();
	}
	public void UpdatePlayers() {
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			activePlayers[a].UpdatePlayer();
		}
	}
	public PlayerEntity FindActivePlayerEntityByID(EntityID entityIDToCheck) {
		int a;
		for (a = 0; a < activePlayers.Count; a++) {
			if (activePlayers[a].entityID == entityIDToCheck) {
				return activePlayers[a];
			}
		}
		return null;
	}
	public bool CheckBossKill(int numberToCheck) {
		// Boss slots sit every 100 distance units, so GetNextBossDistance()/100 - 1 is the number
		// of bosses already beaten. Example: next boss at 500 gives 500/100 - 1 = 4. Integer
		// division drops any remainder, so a saved value of 550 also counts as 4.
		if (GetEntityManager().GetNextBossDistance() / 100 - 1 == numberToCheck) { //These should only happen a maximum of once each
			return true;
		}
		return false;
	}
	public bool CheckGreaterBossKill(int numberToCheck) {
		// Same count as CheckBossKill but with >=, so it stays true once the threshold is passed,
		// for example after the boss distance was backfilled past several slots.
		if (GetEntityManager().GetNextBossDistance() / 100 - 1 >= numberToCheck) { //For cases where a user kills multiple bosses at once
			return true;
		}
		return false;
	}
}
