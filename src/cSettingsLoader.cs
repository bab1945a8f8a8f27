/*
 * Reads a comma-separated text asset laid out in sections: a row whose first cell names the
 * section, one column-title row that is skipped, then data rows until a row whose first cell is
 * "[END]". LoadEconomy walks the lines and hands each data row, split into cells, to the Load
 * method matching the section name. Each of those converts cells with toInt, toFloat or toChar and
 * writes the result into gEconomy, either into a settings object or as a new dictionary entry.
 * Blank cells and "-" read as zero, so unused columns can be left empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using DebugUtility;
using Debug = DebugUtility.Debug;

/// <summary>
/// Load game economy settings from a comma-separated text asset
/// </summary>
public static class cSettingsLoader
{
	//########################################################################
	//# GLOBAL
	//########################################################################
	static Dictionary<string,int> ik;

	//########################################################################
	//# ECONOMY
	//########################################################################
	#region ECONOMY

	//------------------------------------------------------------------------
	public static void LoadEconomy(TextAsset data)
	{
		// A null asset is only logged, leaving gEconomy untouched.
		if(data == null)
		{
			Debug.Log("Economy data not found");
			return;
		}
		
		var reader = new StringReader(data.text);
		if(reader == null)
		{
			Debug.Log("Economy data not readable");
			return;
		}
		
		// Each pass of the outer loop begins on a section header row, whose first cell becomes the
		// section id.
		string line = reader.ReadLine();
		while(line != null)
		{
			// Split uses plain commas with no quoting, so a comma inside a value shifts every
			// later column, and a row with too few cells throws IndexOutOfRangeException in the
			// section loader.
			string[] elements = line.Split(',');
		
			string sectionId = elements[0];
			// Tracks whether the column-title row following the section header has been consumed
			// yet.
			bool firstLine = false;
			
			//Read next line
			line = reader.ReadLine();
			while(line != null)
			{
				elements = line.Split(',');
				// "[END]" closes the section, and the line read here becomes the next header for
				// the outer loop. Without an [END], every remaining line is dispatched under the
				// current section until the text runs out.
				if(elements[0] == "[END]")
				{
					line = reader.ReadLine();
					break;
				}
				
				// The first row after a header is always treated as column titles and discarded,
				// so data placed there is lost.
				if(!firstLine)
				{
					firstLine = true;

				}
				else
				{
					switch(sectionId)
					{
					case "[GENERAL SETTINGS]":
						LoadGeneralSettings(elements);
						break;
					case "[CHIP UPGRADES]":
						LoadCoinUpgrades(elements);
						break;
					case "[KARMA UPGRADES]":
						LoadKarmaUpgrades(elements);
						break;
					case "[SPECIAL UPGRADES]":
						LoadSpecialUpgrades(elements);
						break;
					case "[RESEARCH SPEEDUPS]":
						LoadResearchSpeedups(elements);
						break;
					case "[PRIZE VALUES]":
						LoadPrizeValues(elements);
						break;
					case "[WHEEL GENERAL]":
						LoadWheelSettings(elements);
						break;
					case "[WHEEL GRAND]":
						LoadStandardWheelSlots(elements);
						break;
					case "[WHEEL MEGA]":
						LoadMegaWheelSlots(elements);
						break;
					case "[LEVELS]":
						LoadLevels(elements);
						break;
					case "[QUEST CARDS]":
						LoadQuestCards(elements);
						break;
					default:
						// Rows of an unknown section are dropped with one error per row, and
						// loading carries on.
						Debug.LogError("Invalid sectionId : "+sectionId);
						break;
					}
				}
				line = reader.ReadLine();
			}
		}
		// Reached only if no row threw; an exception leaves the asset loaded and keeps whatever
		// sections were already stored.
		Resources.UnloadAsset(data);
	}

	//------------------------------------------------------------------------
	public static void LoadGeneralSettings(string[] elements)
	{	
		// Each row overwrites the same fields, so if the section has several rows the last one
		// wins.
		gEconomy.generalSettings.defaultCoins = toInt(elements[0]);
		gEconomy.generalSettings.defaultDollars = toInt(elements[1]);
		gEconomy.generalSettings.maxKarma = toInt(elements[2]);
		gEconomy.generalSettings.minKarma = toInt(elements[3]);
		gEconomy.generalSettings.midKarma = toInt(elements[4]);
		gEconomy.generalSettings.coinsToXP = toInt(elements[5]);
		gEconomy.generalSettings.specialToXP = toInt(elements[6]);
	}

	//------------------------------------------------------------------------
	public static void LoadCoinUpgrades(string[] elements)
	{
		// The key joins the first two cells, e.g. "4" and "2" give "4_2". Dictionary.Add throws on
		// a repeated key, so each pair must be unique, and loading twice into the same dictionary
		// fails.
		string key = elements[0] + "_" + elements[1];
		mUpgradeChip p = new mUpgradeChip()
		{
			spawnRate = toFloat(elements[2]),
			quality = toInt(elements[3]),
			prize1 = toInt(elements[4]), prize1Color = toChar(elements[5]),
			prize2 = toInt(elements[6]), prize2Color = toChar(elements[7]),
			prize3 = toInt(elements[8]), prize3Color = toChar(elements[9]),
			value1 = toFloat(elements[10]),
			value2 = toFloat(elements[11]),
			prize1Count = toInt(elements[12]),
			prize2Count = toInt(elements[13]),
			prize3Count = toInt(elements[14])
		};
		gEconomy.upgradesChip.Add (key,p);
	}

	//------------------------------------------------------------------------
	public static void LoadKarmaUpgrades(string[] elements)
	{
		// Same key scheme as chip upgrades, but without spawn rate and quality, so prize columns
		// start at index 2, and with a third value column.
		string key = elements[0] + "_" + elements[1];
		mUpgradeKarma p = new mUpgradeKarma()
		{
			prize1 = toInt(elements[2]), prize1Color = toChar(elements[3]),
			prize2 = toInt(elements[4]), prize2Color = toChar(elements[5]),
			prize3 = toInt(elements[6]), prize3Color = toChar(elements[7]),
			value1 = toFloat(elements[8]),
			value2 = toFloat(elements[9]),
			value3 = toFloat(elements[10]),
			prize1Count = toInt(elements[11]),
			prize2Count = toInt(elements[12]),
			prize3Count = toInt(elements[13])
		};
		gEconomy.upgradesKarma.Add (key,p);
	}

	//------------------------------------------------------------------------
	public static void LoadSpecialUpgrades(string[] elements)
	{
		// Like karma upgrades without value3, so the count columns sit one index earlier, at 10 to
		// 12.
		string key = elements[0] + "_" + elements[1];
		mUpgradeSpecial p = new mUpgradeSpecial()
		{
			prize1 = toInt(elements[2]), prize1Color = toChar(elements[3]),
			prize2 = toInt(elements[4]), prize2Color = toChar(elements[5]),
			prize3 = toInt(elements[6]), prize3Color = toChar(elements[7]),
			value1 = toFloat(elements[8]),
			value2 = toFloat(elements[9]),
			prize1Count = toInt(elements[10]),
			prize2Count = toInt(elements[11]),
			prize3Count = toInt(elements[12])
		};
		gEconomy.upgradesSpecial.Add (key,p);
	}

	//------------------------------------------------------------------------
	public static void LoadResearchSpeedups(string[] elements)
	{
		// Parses with int.Parse directly, so unlike toInt an empty or "-" key throws
		// FormatException.
		int key = int.Parse(elements[0]);
		mResearchSpeedup rs = new mResearchSpeedup(){
			researchTime = toInt(elements[1]),
			dollars = toInt(elements[2]),
			instantCost = toInt(elements[3])
		};
		gEconomy.researchSpeedups.Add(key,rs);
	}

	//------------------------------------------------------------------------
	public static void LoadPrizeValues(string[] elements)
	{
		int imgType = toInt(elements[0]);
		string objName = elements[1];
		mPrizeValues pv = new mPrizeValues() {
			Coins = toInt(elements[2]),
			Bucks = toInt(elements[3])
		};

		// Only types 0 and 1 are stored; a row with any other type is dropped without a message.
		if(imgType == 0)//ocean
		{
			gEconomy.prizeValuesOcean.Add(objName,pv);

		}
		else if(imgType == 1)//jungle
		{
			gEconomy.prizeValuesJungle.Add(objName,pv);
		}

	}

	//------------------------------------------------------------------------
	#region ECONOMY GETTERS
	//------------------------------------------------------------------------
	/**************************************************/
	/*WHEEL GENERAL*/
	/**************************************************/
	public static void LoadWheelSettings(string[] elements)
	{
		// Only the first cell is read; any further columns in the row are ignored.
		gEconomy.wheelSettings.spinTokenSpawnProb = toFloat(elements[0]);
	}
	/**************************************************/
	/*	STANDARD WHEEL - SLOTS!*/
	/**************************************************/
	public static void LoadStandardWheelSlots(string[] elements)
	{
		// The first cell is the slot key, so each slot number may appear once in the section.
		int key = toInt(elements[0]);
		mWheelSlot sw = new mWheelSlot()
		{
			rewardType = toInt(elements[1]),
			quantity = toInt(elements[2]),
			probability = toFloat(elements[3]),
			startAngle = toFloat(elements[4]),
			endAngle = toFloat(elements[5])
		};
		// Probability and angles are stored as read, with no check against the other slots.
		gEconomy.standardWheelSlots.Add(key,sw);
	}
	/**************************************************/ 
	/*	MEGA WHEEL - SLOTS!*/
	/**************************************************/
	public static void LoadMegaWheelSlots(string[] elements)
	{
		// Mega rows carry two extra cells, winning id and color, after the reward type, so
		// quantity and the later columns sit two indices further right than in standard rows.
		int key = toInt(elements[0]);
		mWheelSlot sw = new mWheelSlot()
		{
			rewardType = toInt(elements[1]),
			winningId = toInt(elements[2]),
			winningColor = toChar(elements[3]),
			quantity = toInt(elements[4]),
			probability = toFloat(elements[5]),
			startAngle = toFloat(elements[6]),
			endAngle = toFloat(elements[7])
		};
		gEconomy.megaWheelSlots.Add(key,sw);
	}
	/**************************************************/ 
	/*			 LEVELS				*/
	/**************************************************/
	public static void LoadLevels(string[] elements)
	{
		// The level number is the key; a repeated level throws on Add.
		int key = toInt(elements[0]);
		mLevel lvl = new mLevel()
		{
			exp = toInt(elements[1]),
			specialSpawnProbability = toFloat(elements[2]),
			coinRegenOffline = toInt(elements[3]),
			coinRegenLimit = toInt(elements[4]),
			PrizeDropRate =toInt(elements[5])
		};
		gEconomy.levels.Add(key,lvl);
	}
	
	//------------------------------------------------------------------------
	static float toFloat(string val)
	{
		if((val.Length == 0)||(val == "-"))
			return 0;
		
		// Invariant culture makes "0.25" read as 0.25 even where the device locale uses a comma
		// decimal separator.
		return float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
	}
	static int toInt(string val)
	{
		if((val.Length == 0)||(val == "-"))
			return 0;
		
		// Text that is not a whole number, such as "1.5", throws FormatException.
		return int.Parse(val);
	}	
	static char toChar(string val)
	{
		if((val.Length == 0) || (val == "-"))
			return '\0';
		
		// Convert.ToChar needs a string of exactly one character, so "AB" throws FormatException,
		// while empty or "-" gives '\0'.
		return System.Convert.ToChar(val);
	}
	#endregion
	//------------------------------------------------------------------------
	public static void LoadQuestCards(string[] elements)
	{
		mQuestCard q = new mQuestCard()
		{
			id = toInt(elements[0]),
		};
		// Twelve cells of five columns follow the id: cell i reads elements 1+5i through 5+5i,
		// e.g. cell 3 reads 16 to 20, so a row needs 61 cells.
		q.cellsList = new mQuestCell[12];
		q.cellsList[0].type = toInt(elements[1]);
		q.cellsList[0].key = toInt(elements[2]);
		q.cellsList[0].prizeId = toInt(elements[3]);
		q.cellsList[0].prizeColor = toInt(elements[4]);
		q.cellsList[0].quantity = toInt(elements[5]);
		q.cellsList[1].type = toInt(elements[6]);
		q.cellsList[1].key = toInt(elements[7]);
		q.cellsList[1].prizeId = toInt(elements[8]);
		q.cellsList[1].prizeColor = toInt(elements[9]);
		q.cellsList[1].quantity = toInt(elements[10]);
		q.cellsList[2].type = toInt(elements[11]);
		q.cellsList[2].key = toInt(elements[12]);
		q.cellsList[2].prizeId = toInt(elements[13]);
		q.cellsList[2].prizeColor = toInt(elements[14]);
		q.cellsList[2].quantity = toInt(elements[15]);
		q.cellsList[3].type = toInt(elements[16]);
		q.cellsList[3].key = toInt(elements[17]);
		q.cellsList[3].prizeId = toInt(elements[18]);
		q.cellsList[3].prizeColor = toInt(elements[19]);
		q.cellsList[3].quantity = toInt(elements[20]);
		q.cellsList[4].type = toInt(elements[21]);
		q.cellsList[4].key = toInt(elements[22]);
		q.cellsList[4].prizeId = toInt(elements[23]);
		q.cellsList[4].prizeColor = toInt(elements[24]);
		q.cellsList[4].quantity = toInt(elements[25]);
		q.cellsList[5].type = toInt(elements[26]);
		q.cellsList[5].key = toInt(elements[27]);
		q.cellsList[5].prizeId = toInt(elements[28]);
		q.cellsList[5].prizeColor = toInt(elements[29]);
		q.cellsList[5].quantity = toInt(elements[30]);
		q.cellsList[6].type = toInt(elements[31]);
		q.cellsList[6].key = toInt(elements[32]);
		q.cellsList[6].prizeId = toInt(elements[33]);
		q.cellsList[6].prizeColor = toInt(elements[34]);
		q.cellsList[6].quantity = toInt(elements[35]);
		q.cellsList[7].type = toInt(elements[36]);
		q.cellsList[7].key = toInt(elements[37]);
		q.cellsList[7].prizeId = toInt(elements[38]);
		q.cellsList[7].prizeColor = toInt(elements[39]);
		q.cellsList[7].quantity = toInt(elements[40]);
		q.cellsList[8].type = toInt(elements[41]);
		q.cellsList[8].key = toInt(elements[42]);
		q.cellsList[8].prizeId = toInt(elements[43]);
		q.cellsList[8].prizeColor = toInt(elements[44]);
		q.cellsList[8].quantity = toInt(elements[45]);
		q.cellsList[9].type = toInt(elements[46]);
		q.cellsList[9].key = toInt(elements[47]);
		q.cellsList[9].prizeId = toInt(elements[48]);
		q.cellsList[9].prizeColor = toInt(elements[49]);
		q.cellsList[9].quantity = toInt(elements[50]);
		q.cellsList[10].type = toInt(elements[51]);
		q.cellsList[10].key = toInt(elements[52]);
		q.cellsList[10].prizeId = toInt(elements[53]);
		q.cellsList[10].prizeColor = toInt(elements[54]);
		q.cellsList[10].quantity = toInt(elements[55]);
		q.cellsList[11].type = toInt(elements[56]);
		q.cellsList[11].key = toInt(elements[57]);
		q.cellsList[11].prizeId = toInt(elements[58]);
		q.cellsList[11].prizeColor = toInt(elements[59]);
		q.cellsList[11].quantity = toInt(elements[60]);
		// Cards are keyed by the id in the first column; a repeated id throws on Add.
		gEconomy.questCardsList.Add(q.id,q);
	}
	#endregion
}
