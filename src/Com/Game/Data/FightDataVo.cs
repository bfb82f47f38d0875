/*
 * Empty data class with only a parameterless constructor and no state.
 */
using Com.Game.Data;

namespace Com.Game.Data
{
	public class FightDataVo
	{
		public FightDataVo(){}
	}
}
