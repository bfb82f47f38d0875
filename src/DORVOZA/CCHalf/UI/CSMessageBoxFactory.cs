/*
 * Pools message boxes, cloning the given box when none is waiting for reuse.
 */
namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// 消息框UI工厂类
    /// </summary>
    public class CSMessageBoxFactory : CSFactory<CSUIMessageBox>
    {
        public CSMessageBoxFactory(CSUIMessageBox box) :
            base(box)
        {
        }
    }
}
