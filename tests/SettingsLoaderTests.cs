/*
 * Feeds the economy loader text made of sections (a bracketed name, a header row, comma-separated
 * data rows, then [END]) and checks the typed tables it fills on gEconomy. Load clears the economy
 * before each parse, so the emptiness and count checks see only that test's rows.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SettingsLoaderTests
{
	private static void Load(string text)
	{
		Game.ClearEconomy();
		cSettingsLoader.LoadEconomy(new TextAsset(text));
	}

	[Fact]
	public void StartLoadsEverySectionOfTheShippedEconomy()
	{
		//On a device whose locale writes decimals with a comma
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so the checks on 2.5 and 0.05 below pass only if the
		// loader's number parsing ignores this culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Game.Start();
		}
		finally
		{
			// Restored in finally so that a throwing Start does not leave the comma culture set
			// for later tests.
			CultureInfo.CurrentCulture = culture;
		}

		Assert.Equal(500, gEconomy.generalSettings.defaultCoins);
		Assert.Equal(5, gEconomy.generalSettings.specialToXP);
		Assert.Equal('g', gEconomy.upgradesChip["1_2"].prize2Color);
		Assert.Equal(2.5f, gEconomy.upgradesChip["1_2"].value2);
		Assert.Equal(3f, gEconomy.upgradesKarma["1_1"].value3);
		Assert.Equal(3, gEconomy.upgradesSpecial["1_1"].prize3Count);
		Assert.Equal(10, gEconomy.researchSpeedups[1].instantCost);
		Assert.Equal(10, gEconomy.prizeValuesOcean["shell"].Coins);
		Assert.Equal(1, gEconomy.prizeValuesJungle["parrot"].Bucks);
		Assert.Equal(0.05f, gEconomy.wheelSettings.spinTokenSpawnProb);
		Assert.Equal(360f, gEconomy.standardWheelSlots[2].endAngle);
		Assert.Equal('r', gEconomy.megaWheelSlots[2].winningColor);
		Assert.Equal(100, gEconomy.levels[2].exp);
		Assert.Equal(12, gEconomy.questCardsList[1].cellsList[11].key);
		Assert.Equal(120, gEconomy.questCardsList[1].cellsList[11].quantity);
	}

	[Fact]
	public void MissingAssetLogsAndLoadsNothing()
	{
		Game.ClearEconomy();

		string output = Game.Output(() => cSettingsLoader.LoadEconomy(null));

		Assert.Contains("Economy data not found", output);
		Assert.Empty(gEconomy.levels);
	}

	[Fact]
	public void UnknownSectionLogsEachRowAndOtherTypesOfPrizeAreDropped()
	{
		// [BONUS] has two data rows and two log lines are expected, so an unknown section is
		// reported once per row. In PRIZE VALUES, type 1 (vine) lands in the jungle table and type
		// 2 (rock) in neither table.
		string output = Game.Output(() => Load(
			"[BONUS]\nheader\n1,2\n3,4\n[END]\n" +
			"[PRIZE VALUES]\nheader\n2,rock,1,1\n1,vine,5,0\n[END]\n" +
			"[LEVELS]\nheader\n5,10,0.5,1,2,3\n[END]\n"));

		Assert.Equal(2, Regex.Matches(output, Regex.Escape("Invalid sectionId : [BONUS]")).Count);
		Assert.Equal(5, gEconomy.prizeValuesJungle["vine"].Coins);
		Assert.Single(gEconomy.prizeValuesJungle);
		Assert.Empty(gEconomy.prizeValuesOcean);
		Assert.Equal(10, gEconomy.levels[5].exp);
	}

	[Fact]
	public void DashAndEmptyCellsReadAsZero()
	{
		// The key is the first two cells joined by an underscore, here "2_1". A "-" or empty cell
		// reads as 0 or '\0', so only prize2 picks up a value (7) among the checked fields.
		Load("[CHIP UPGRADES]\nheader\n2,1,-,,-,,7,-,8,,-,,-,,\n[END]\n");

		mUpgradeChip chip = gEconomy.upgradesChip["2_1"];
		Assert.Equal(0f, chip.spawnRate);
		Assert.Equal(0, chip.quality);
		Assert.Equal(0, chip.prize1);
		Assert.Equal('\0', chip.prize1Color);
		Assert.Equal(7, chip.prize2);
		Assert.Equal('\0', chip.prize2Color);
		Assert.Equal(0f, chip.value1);
		Assert.Equal(0, chip.prize3Count);
	}

	[Fact]
	public void RepeatedKeyThrowsAndStopsTheLoad()
	{
		// WHEEL GENERAL comes after the duplicate and would set this to 0.5, so a 0 afterwards
		// shows the load stopped at the repeated key.
		gEconomy.wheelSettings.spinTokenSpawnProb = 0f;

		Assert.Throws<ArgumentException>(() => Load(
			"[LEVELS]\nheader\n1,0,0,0,0,0\n1,5,0,0,0,0\n[END]\n" +
			"[WHEEL GENERAL]\nheader\n0.5\n[END]\n"));

		// The first row for key 1 is kept (exp 0); the second row, with exp 5, is the one that
		// throws.
		Assert.Equal(0, gEconomy.levels[1].exp);
		Assert.Equal(0f, gEconomy.wheelSettings.spinTokenSpawnProb);
	}
}
