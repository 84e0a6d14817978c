using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 17: an endless run in InfinityScene, with the tables the server serves (10111), plays to
	// game over and its result step (10113: offline here, so the result is the record it sends).
	public class InfinityTests
	{
		static JsonArray Rows(string strKey)
		{
			string strDir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(strDir, "Game.csproj")))
				strDir = Path.GetDirectoryName(strDir);
			return JsonNode.Parse(File.ReadAllText(Path.Combine(strDir, "stubs/GameServer/data/infinity.json")))[strKey].AsArray();
		}

		static int[] Ints(JsonNode row)
		{
			List<int> list = new List<int>();
			foreach (JsonNode node in row.AsArray())
				list.Add((int)(double)node);
			return list.ToArray();
		}

		[Fact]
		public void AnEndlessRunPlaysToGameOverAndItsResult()
		{
			TestHost.Fresh();
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			Program.Run(900, new List<string>());
			CFileManger fm = SingletonNotCreate<CFileManger>.Instance;
			foreach (JsonNode row in Rows("indunDrop"))
			{
				int[] r = Ints(row);
				fm.listInfinityDownInfo.Add(new CFileManger.mcd_InfinityDownInfo { m_nDownLevel = r[0], m_nDownShapeAll = r[1], m_nDownShape2X2 = r[2], m_nDownShape1X3 = r[3], m_nDownBlockCount = r[4],
					m_fDownSpeedUpPercent = r[5], m_nDownUseColor = r[6], m_nDownColor1 = r[7], m_nDownColor2 = r[8], m_nDownColor3 = r[9], m_nDownColor4 = r[10], m_nDownColor5 = r[11], m_nDownColor6 = r[12], m_nDownClearStage = r[13] });
			}
			foreach (JsonNode row in Rows("indunAdd"))
			{
				int[] r = Ints(row);
				fm.listInfinityUpInfo.Add(new CFileManger.mcd_InfinityUpInfo { m_nUpLevel = r[0], m_fUpCycleTime = r[1], m_nUpLayer1 = r[2], m_nUpLayer2 = r[3], m_nUpLayer3 = r[4], m_nUpUseColor = r[5],
					m_nUpColor1 = r[6], m_nUpColor2 = r[7], m_nUpColor3 = r[8], m_nUpColor4 = r[9], m_nUpColor5 = r[10], m_nUpColor6 = r[11] });
			}
			fm.m_fIndunComboTime = 3.2f;

			SceneManager.SwitchScene(SceneManager.strSceneNameInfinityScene);
			EngineHost.Run(60);
			Assert.Equal(CInBlockGame.emSTATE.CorGamePlay, CInBlockGame.Instance.State);
			Assert.Equal("1", CInBlockGame.Instance.m_listGameFlow[0]);
			// The pieces fall, land and pop until the rising rows top the board out.
			Assert.True(EngineHost.RunUntil(() => CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult, 20000));
			Assert.True(CInBlockGame.Instance.m_Record.m_Point > 0);
			Assert.True(CInBlockGame.Instance.m_Record.m_ArrivalLev >= 1);
			Assert.True(CInBlockGame.Instance.m_Record.m_PlaySecond > 0);
			EngineHost.Reset();
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}
	}
}
