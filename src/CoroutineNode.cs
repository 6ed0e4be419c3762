/*
 * Holds one coroutine's scheduling state as a doubly linked list node: the enumerator to step, a
 * finished flag and three wait conditions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程运行器
/// </summary>
public class CoroutineNode
{
    /// <summary>
    /// Both links start null, so a new node belongs to no list.
    /// </summary>
    public CoroutineNode listPrevious = null;
    public CoroutineNode listNext = null;
    
    public IEnumerator fiber;
    public bool finished = false;
    
    public CoroutineNode waitForCoroutine = null;       // waitForCoroutine有值，优先级最高
    public int waitForFrame = -1;                       // waitForFrame有值，优先级次之
    public float waitForTime = -1.0f;                   // waitForTime有值，优先级再次之，为0或负数表示NextFrame
    
    public CoroutineNode(IEnumerator _fiber)
    {
        fiber = _fiber;
    }
}
