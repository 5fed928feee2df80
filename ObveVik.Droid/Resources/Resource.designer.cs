#pragma warning disable 1591

namespace ObveVik.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public partial class Id
		{
			public const int toolbar = 2131230976;
		}

		public partial class Layout
		{
			public const int Tabbar = 2131361819;
			public const int Toolbar = 2131361820;
		}
	}
}
#pragma warning restore 1591
