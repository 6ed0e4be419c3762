/*
 * Routes a save-data upgrade to one transfer method. Any fromV with toV 2 takes the V1-to-V2 step.
 * toV 3 accepts only fromV 1 or 2. Other pairs do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class RecordHandler : MonoBehaviour
{
	public virtual void dataTransfer(int fromV, int toV)
	{
		if (toV != 2)
		{
			if (toV == 3)
			{
				if (fromV != 1)
				{
					if (fromV == 2)
					{
						this.doTransferV2toV3();
					}
				}
				else
				{
					this.doTransferV1toV3();
				}
			}
		}
		else
		{
			this.doTransferV1toV2();
		}
	}

	public virtual void doTransferV1toV2()
	{
	}

	public virtual void doTransferV1toV3()
	{
	}

	public virtual void doTransferV2toV3()
	{
	}
}
