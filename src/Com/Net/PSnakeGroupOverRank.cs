/*
 * Wraps a single list of PSnakeGroupOverRankItem entries so it can travel as one record. Its wire
 * form is just that list's count prefix followed by each item.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
	public class PSnakeGroupOverRank
	{

        public List<PSnakeGroupOverRankItem> team_rank = new List<PSnakeGroupOverRankItem>();

        public PSnakeGroupOverRank(){}

		public void Read(MemoryStream msdata)
		{
			// Replaces team_rank with a freshly read list. Because of this nested ReadLoop, a list
			// of these wrappers on the wire is a count followed by inner counted lists.
			team_rank = PSnakeGroupOverRankItem.ReadLoop(msdata);
		}

		public void Write(MemoryStream msdata)
		{
			PSnakeGroupOverRankItem.WriteLoop(msdata,team_rank);
		}

		public static List<PSnakeGroupOverRank> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnakeGroupOverRank>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnakeGroupOverRank();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		public static void WriteLoop(MemoryStream msdata, List<PSnakeGroupOverRank> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
