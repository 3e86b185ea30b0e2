/*
 * Holds string constants naming achievements and leaderboards, one per field, and no two share a
 * value. Because they are const, they can appear in switch case labels and attribute arguments.
 * Because the class is static, it cannot be instantiated, and callers reach each member as
 * GPGSIds.name. The entries are neither grouped nor sorted, so related tiers sit far apart, and a
 * new entry can go anywhere.
 */
using UnityEngine;

public static class GPGSIds
{
	/// <summary>
	/// Each per-character level achievement comes in three tiers, 50, 100 and 250, declared as
	/// separate constants scattered through the class. For this one, the 250 and 50 tiers appear
	/// further down, so a search on the name prefix is the way to find all three.
	/// </summary>
	public const string achievement_ivan_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_ivan_lvl_100";
	public const string achievement_meg_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_meg_lvl_250";
	public const string achievement_donald_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_donald_lvl_50";
	/// <summary>
	/// This is one of the three leaderboard constants, with the evil-wins and distance boards.
	/// Every other member is an achievement, so the leaderboard_ and achievement_ prefixes separate
	/// the two kinds.
	/// </summary>
	public const string leaderboard_good_wins = "GPGS_ID_PLACEHOLDER_leaderboard_good_wins";
	/// <summary>
	/// This is one of the unlock achievements, which name places such as castles, battles, prisons,
	/// the barracks, pits, temple and lab. Good and evil variants exist for the castle, the battle
	/// and the prison.
	/// </summary>
	public const string achievement_unlock_good_castle = "GPGS_ID_PLACEHOLDER_achievement_unlock_good_castle";
	/// <summary>
	/// Boss-kill achievements step through 1, 10, 25 and 50 kills, and this is the 10 tier.
	/// </summary>
	public const string achievement_10_boss_kills = "GPGS_ID_PLACEHOLDER_achievement_10_boss_kills";
	/// <summary>
	/// Battle-count achievements have tiers at 1, 3, 5 and 10 battles, and this is the 5 tier.
	/// </summary>
	public const string achievement_5_battles = "GPGS_ID_PLACEHOLDER_achievement_5_battles";
	public const string achievement_abdul_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_abdul_lvl_250";
	public const string achievement_rick_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_rick_lvl_50";
	public const string achievement_alex_jr_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_alex_jr_lvl_50";
	public const string achievement_nigel_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_nigel_lvl_250";
	public const string achievement_aimee_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_aimee_lvl_100";
	public const string achievement_boris_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_boris_lvl_50";
	public const string achievement_lil_dan_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_lil_dan_lvl_250";
	public const string achievement_boris_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_boris_lvl_100";
	/// <summary>
	/// Enemy-kill achievements have tiers at 500, 1000 and 2500 kills, and this is the middle one.
	/// </summary>
	public const string achievement_1000_enemy_kills = "GPGS_ID_PLACEHOLDER_achievement_1000_enemy_kills";
	public const string achievement_zac_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_zac_lvl_100";
	public const string achievement_unlock_evil_battle = "GPGS_ID_PLACEHOLDER_achievement_unlock_evil_battle";
	public const string achievement_mary_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_mary_lvl_50";
	public const string achievement_jay_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_jay_lvl_50";
	public const string achievement_jay_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_jay_lvl_100";
	public const string achievement_max_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_max_lvl_100";
	public const string achievement_zoe_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_zoe_lvl_250";
	public const string achievement_charlie_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_charlie_lvl_100";
	public const string achievement_10_battles = "GPGS_ID_PLACEHOLDER_achievement_10_battles";
	/// <summary>
	/// Max-out achievements exist for six names: fireball, gigantism, frenzy, freeze, thunder and
	/// soul blast.
	/// </summary>
	public const string achievement_max_out_fireball = "GPGS_ID_PLACEHOLDER_achievement_max_out_fireball";
	public const string achievement_rick_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_rick_lvl_100";
	public const string achievement_eckles_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_eckles_lvl_250";
	public const string achievement_frankie_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_frankie_lvl_250";
	/// <summary>
	/// Good-side total-level achievements have tiers at 500, 1000, 2500 and 5000. The 5000 constant
	/// ends in _level, singular, while the lower tiers end in _lvls, so copy the names exactly
	/// rather than composing them from a pattern.
	/// </summary>
	public const string achievement_500_good_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_500_good_total_lvls";
	public const string achievement_ed_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_ed_lvl_100";
	public const string achievement_zac_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_zac_lvl_250";
	public const string achievement_sabrina_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_sabrina_lvl_100";
	public const string achievement_steve_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_steve_lvl_250";
	public const string achievement_gloria_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_gloria_lvl_100";
	/// <summary>
	/// A sextillion is 10^21, above the roughly 9.2 × 10^18 ceiling of a 64-bit long, so a gold
	/// amount at this tier cannot be held in a long.
	/// </summary>
	public const string achievement_1_sextillion_gold = "GPGS_ID_PLACEHOLDER_achievement_1_sextillion_gold";
	public const string achievement_max_out_gigantism = "GPGS_ID_PLACEHOLDER_achievement_max_out_gigantism";
	public const string achievement_lil_dan_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_lil_dan_lvl_50";
	public const string achievement_max_out_frenzy = "GPGS_ID_PLACEHOLDER_achievement_max_out_frenzy";
	public const string achievement_eckles_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_eckles_lvl_50";
	public const string achievement_alex_jr_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_alex_jr_lvl_100";
	public const string achievement_unlock_good_battle = "GPGS_ID_PLACEHOLDER_achievement_unlock_good_battle";
	public const string achievement_natasha_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_natasha_lvl_250";
	public const string achievement_1_boss_kill = "GPGS_ID_PLACEHOLDER_achievement_1_boss_kill";
	public const string achievement_1_battle = "GPGS_ID_PLACEHOLDER_achievement_1_battle";
	public const string achievement_aimee_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_aimee_lvl_50";
	/// <summary>
	/// Evil-side total-level achievements mirror the good side, with tiers at 500, 1000, 2500 and
	/// 5000. This 5000 constant ends in _levels, while the lower tiers end in _lvls.
	/// </summary>
	public const string achievement_5000_evil_total_levels = "GPGS_ID_PLACEHOLDER_achievement_5000_evil_total_levels";
	public const string achievement_1000_evil_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_1000_evil_total_lvls";
	public const string achievement_500_evil_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_500_evil_total_lvls";
	public const string achievement_unlock_barracks = "GPGS_ID_PLACEHOLDER_achievement_unlock_barracks";
	public const string achievement_natasha_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_natasha_lvl_50";
	public const string achievement_2500_good_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_2500_good_total_lvls";
	/// <summary>
	/// Step achievements have tiers at 75, 500, 1000 and 1500 steps, and in this class the 1500
	/// tier is declared before the 1000 tier.
	/// </summary>
	public const string achievement_500_steps = "GPGS_ID_PLACEHOLDER_achievement_500_steps";
	public const string achievement_derek_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_derek_lvl_250";
	/// <summary>
	/// This leaderboard, unlike the two wins boards, is not split into good and evil variants.
	/// </summary>
	public const string leaderboard_distance = "GPGS_ID_PLACEHOLDER_leaderboard_distance";
	public const string achievement_ivan_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_ivan_lvl_250";
	public const string achievement_max_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_max_lvl_50";
	public const string achievement_rusty_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_rusty_lvl_50";
	public const string achievement_mary_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_mary_lvl_250";
	public const string achievement_unlock_evil_prison = "GPGS_ID_PLACEHOLDER_achievement_unlock_evil_prison";
	public const string achievement_75_steps = "GPGS_ID_PLACEHOLDER_achievement_75_steps";
	public const string achievement_5000_good_total_level = "GPGS_ID_PLACEHOLDER_achievement_5000_good_total_level";
	public const string achievement_gloria_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_gloria_lvl_50";
	public const string achievement_mary_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_mary_lvl_100";
	public const string achievement_donald_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_donald_lvl_250";
	public const string achievement_stuart_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_stuart_lvl_100";
	/// <summary>
	/// A quadrillion is 10^15, which still fits comfortably within a 64-bit long.
	/// </summary>
	public const string achievement_1_quadrillion_gold = "GPGS_ID_PLACEHOLDER_achievement_1_quadrillion_gold";
	public const string achievement_aimee_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_aimee_lvl_250";
	public const string achievement_1000_good_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_1000_good_total_lvls";
	public const string achievement_1500_steps = "GPGS_ID_PLACEHOLDER_achievement_1500_steps";
	public const string achievement_1000_steps = "GPGS_ID_PLACEHOLDER_achievement_1000_steps";
	public const string achievement_abdul_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_abdul_lvl_100";
	public const string achievement_nigel_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_nigel_lvl_50";
	public const string achievement_zoe_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_zoe_lvl_100";
	public const string achievement_500_enemy_kills = "GPGS_ID_PLACEHOLDER_achievement_500_enemy_kills";
	public const string achievement_2500_evil_total_lvls = "GPGS_ID_PLACEHOLDER_achievement_2500_evil_total_lvls";
	public const string achievement_frankie_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_frankie_lvl_50";
	public const string achievement_jay_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_jay_lvl_250";
	public const string achievement_max_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_max_lvl_250";
	public const string achievement_nigel_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_nigel_lvl_100";
	public const string achievement_sabrina_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_sabrina_lvl_50";
	/// <summary>
	/// This is the evil-side counterpart of the good-wins leaderboard declared near the top.
	/// </summary>
	public const string leaderboard_evil_wins = "GPGS_ID_PLACEHOLDER_leaderboard_evil_wins";
	public const string achievement_derek_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_derek_lvl_50";
	public const string achievement_unlock_good_prison = "GPGS_ID_PLACEHOLDER_achievement_unlock_good_prison";
	public const string achievement_lil_dan_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_lil_dan_lvl_100";
	public const string achievement_rick_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_rick_lvl_250";
	public const string achievement_frankie_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_frankie_lvl_100";
	public const string achievement_zac_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_zac_lvl_50";
	public const string achievement_donald_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_donald_lvl_100";
	public const string achievement_sabrina_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_sabrina_lvl_250";
	public const string achievement_gloria_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_gloria_lvl_250";
	public const string achievement_2500_enemy_kills = "GPGS_ID_PLACEHOLDER_achievement_2500_enemy_kills";
	public const string achievement_rusty_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_rusty_lvl_250";
	public const string achievement_stuart_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_stuart_lvl_50";
	public const string achievement_max_out_freeze = "GPGS_ID_PLACEHOLDER_achievement_max_out_freeze";
	public const string achievement_boris_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_boris_lvl_250";
	public const string achievement_eckles_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_eckles_lvl_100";
	public const string achievement_charlie_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_charlie_lvl_250";
	public const string achievement_alex_jr_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_alex_jr_lvl_250";
	public const string achievement_ed_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_ed_lvl_250";
	public const string achievement_max_out_thunder = "GPGS_ID_PLACEHOLDER_achievement_max_out_thunder";
	public const string achievement_steve_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_steve_lvl_50";
	public const string achievement_rusty_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_rusty_lvl_100";
	public const string achievement_steve_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_steve_lvl_100";
	public const string achievement_unlock_pits = "GPGS_ID_PLACEHOLDER_achievement_unlock_pits";
	public const string achievement_unlock_evil_castle = "GPGS_ID_PLACEHOLDER_achievement_unlock_evil_castle";
	public const string achievement_ivan_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_ivan_lvl_50";
	public const string achievement_ed_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_ed_lvl_50";
	/// <summary>
	/// A duodecillion is 10^39 in the short scale. That is beyond both long and decimal, whose
	/// maximum is about 7.9 × 10^28, but within double, which reaches about 1.8 × 10^308.
	/// </summary>
	public const string achievement_1_duodecillion_gold = "GPGS_ID_PLACEHOLDER_achievement_1_duodecillion_gold";
	public const string achievement_unlock_temple = "GPGS_ID_PLACEHOLDER_achievement_unlock_temple";
	public const string achievement_3_battles = "GPGS_ID_PLACEHOLDER_achievement_3_battles";
	public const string achievement_50_boss_kills = "GPGS_ID_PLACEHOLDER_achievement_50_boss_kills";
	public const string achievement_natasha_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_natasha_lvl_100";
	public const string achievement_25_boss_kills = "GPGS_ID_PLACEHOLDER_achievement_25_boss_kills";
	public const string achievement_charlie_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_charlie_lvl_50";
	public const string achievement_zoe_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_zoe_lvl_50";
	public const string achievement_max_out_soul_blast = "GPGS_ID_PLACEHOLDER_achievement_max_out_soul_blast";
	public const string achievement_meg_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_meg_lvl_50";
	/// <summary>
	/// This is the lowest gold tier, 10^6. The four gold achievements step through million,
	/// quadrillion, sextillion and duodecillion.
	/// </summary>
	public const string achievement_1_million_gold = "GPGS_ID_PLACEHOLDER_achievement_1_million_gold";
	public const string achievement_unlock_lab = "GPGS_ID_PLACEHOLDER_achievement_unlock_lab";
	public const string achievement_stuart_lvl_250 = "GPGS_ID_PLACEHOLDER_achievement_stuart_lvl_250";
	public const string achievement_abdul_lvl_50 = "GPGS_ID_PLACEHOLDER_achievement_abdul_lvl_50";
	public const string achievement_meg_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_meg_lvl_100";
	/// <summary>
	/// Each constant stands alone, with no value derived from its position as an enum member's
	/// would be, so reordering or appending entries leaves every existing value unchanged.
	/// </summary>
	public const string achievement_derek_lvl_100 = "GPGS_ID_PLACEHOLDER_achievement_derek_lvl_100";
}
