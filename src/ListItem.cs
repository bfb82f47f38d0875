/// <summary>
/// Base list row that keeps its bound data of type T and the other player's pid, storing that pid
/// in both its own field and the inherited Pid; SetHead loads a head only when a head item exists.
/// </summary>
public class ListItem<T> : UserItemView where T : class
{
    private ulong m_pid = 0;//这里的pid为聊天，好友请求列表对方的pid

    protected T m_data;
    protected HeadItem m_HeadItem;
    protected GradeItem m_GradeItem;

        public T curData
    {
        get { return m_data; }
    }

        public ulong curPid
    {
        get { return m_pid; }
    }

        public virtual void SetData(T data)
    {
        m_data = data;
    }

        public virtual void SetHead(string url)
    {
        if (m_HeadItem != null) m_HeadItem.SetData(curPid, url, false);
    }

        public void SetPid(ulong pid)
    {
        this.m_pid = pid;
        this.Pid = pid;
    }
}
