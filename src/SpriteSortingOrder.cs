/*
 * Plain data holder with three public integer order values and no behavior.
 */
using UnityEngine;

public class SpriteSortingOrder
{
   public int bodyOrderIndex;
   public int shineOrderIndex;
   public int wearOrderIndex;
}
