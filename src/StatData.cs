/// <summary>
/// Holds one row of performance statistics and formats it as tab-separated text. GetTitle gives the
/// matching 17-column header in the same order that ToString writes the fields, so the two must
/// change together.
/// </summary>
public class StatData
{

  public static string GetTitle()
  {
    return "time\tfps\tping\tdelay\tdelay2\tspeed\tdist\tcount\tlight\tplayer\tbody\tclient_move_diff\tserver_move_diff\tsend_flow_ps\tsend_count_ps\trece_flow_ps\trece_count_ps";
  }

  public override string ToString()
  {
    // Float fields are written with one decimal, and date is written as stored.
    return date + "\t" + fps.ToString("f1") + "\t" + ping + "\t" + delay + "\t" + delay2 + "\t" + speed.ToString("f1") + "\t" + dist.ToString("f1")
      + "\t" + movePointCount + "\t" + lightCount + "\t" + snakeCount + "\t" + bodyCount + "\t" + clientMoveTimeDiff + "\t" + serverMoveTImeDiff
      + "\t" + secondSendFlow.ToString("f1") + "\t" + secondSendCount + "\t" + secondReceFlow.ToString("f1") + "\t" + secondReceCount;
  }


  public string date;
  public float fps;
  public float ping;
  public uint delay;
  public uint delay2;
  public float speed;
  public float dist;
  public int movePointCount;
  public int lightCount;
  public int snakeCount;
  public int bodyCount;
  public long clientMoveTimeDiff;
  public long serverMoveTImeDiff;
  public float secondSendFlow;
  public long secondSendCount;
  public float secondReceFlow;
  public long secondReceCount;
}
