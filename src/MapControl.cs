/*
 * Overrides NetListener with an empty body, registering no handlers here.
 */
using UnityEngine;

public class MapControl : BaseControl<MapControl> {
  protected override void NetListener()
	{
	}
}
