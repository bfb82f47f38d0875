/*
 * Sets trueTypeFont on every UILabel under replaceGo, root included, to relaceFont; it can be run
 * from the component's context menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class FontReplace : MonoBehaviour
{

    public GameObject replaceGo;

    public Font relaceFont;


    [ContextMenu("Execute")]
    public void Replace()
    {
        // With no target set, the component's own GameObject is processed.
        if (replaceGo == null)
            replaceGo = gameObject;

        // An explicit stack walks the hierarchy depth-first without recursion; GetChild returns
        // inactive children too, so their labels are changed as well.
        Stack<Transform> transformStack = new Stack<Transform>();
        transformStack.Push(replaceGo.transform);

        while (transformStack.Count > 0)
        {
            Transform trans = transformStack.Pop();

            UILabel label = trans.GetComponent<UILabel>();
            if (label != null)
                label.trueTypeFont = relaceFont;

            for (int i = 0; i < trans.childCount;i++ )
            {
                transformStack.Push(trans.GetChild(i));
            }
        }
    }
}
