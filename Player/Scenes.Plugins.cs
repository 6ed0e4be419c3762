using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The plugins' objects of the global setup, children of the global object so that they are kept across
		/// scenes as it is: each billing manager and listener under the name its SDK answers to (the callbacks are
		/// UnitySendMessage by object name), the sign-in listener, the offer-wall managers with their listeners,
		/// the T store managers and the push check. Each carries the CheckPlugin of its plugin, which removes it
		/// when ConstInstance switches that plugin off.
		/// </summary>
		public static void Plugins(GameObject global)
		{
			Add<CMBillingAndroidManager>(Plugin(global, "CMBillingAndroidManager", pluginType.VELNENO_CMIAP));
			Add<CTBillingAndroidManager>(Plugin(global, "CTBillingAndroidManager", pluginType.VELNENO_CTIAP));
			Add<CUBillingAndroidManager>(Plugin(global, "CUBillingAndroidManager", pluginType.VELNENO_CUIAP));
			Add<UnionBillingAndroidManager>(Plugin(global, "UnionBillingAndroidManager", pluginType.VELNENO_UnionIAP));
			Add<MyGoogleIABEventListener>(Plugin(global, "MyGoogleIABEventListener", pluginType.GoogleIAB));
			Add<MyIABAndroidEventHandler>(Plugin(global, "MyIABAndroidEventHandler", pluginType.GoogleIAB));
			Add<MyGPGSEventListener>(Plugin(global, "MyGPGSEventListener", pluginType.GoogleGamePlay));

			GameObject dianJin = Plugin(global, "DianJinAndroidManager", pluginType.DianJinOfferBanner);
			Add<DianJinAndroidManager>(dianJin);
			Add<DianJinAndroidEventListener>(dianJin);
			GameObject tnk = Plugin(global, "TNKAndroidManager", pluginType.TNKOfferWall);
			Add<TNKAndroidManager>(tnk);
			Add<TNKAndroidEventListener>(tnk);
			GameObject yijifen = Plugin(global, "YijifenAndroidManager", pluginType.YijifenOfferWall);
			Add<YijifenAndroidManager>(yijifen);
			Add<YijifenAndroidEventListener>(yijifen);
			GameObject tStore = Plugin(global, "TStoreAndroidManager", pluginType.TStoreIAP);
			Add<TStoreAndroidManager>(tStore);
			Add<TStoreInAppManager>(tStore);

			GameObject push = Child(global, "PushwooshCheck");
			PushNotificator notificator = Add<PushNotificator>(push);
			Add<PushwooshCheck>(push).pushNotifications = notificator;
		}

		static GameObject Plugin(GameObject global, string name, pluginType type)
		{
			GameObject go = Child(global, name);
			Add<CheckPlugin>(go).type = type;
			return go;
		}
	}
}
