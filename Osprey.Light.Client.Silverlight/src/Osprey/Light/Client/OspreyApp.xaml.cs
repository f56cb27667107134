/*
 * Application class whose constructor loads its XAML markup and then makes the Telerik Office
 * Black theme the application-wide theme for Telerik controls.
 */
using System.ServiceModel;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Services;

// ReSharper disable once CheckNamespace
namespace Osprey.Light.Client
{
	public partial class OspreyApp : IOspreyLightApp
	{
		public OspreyApp()
		{
			InitializeComponent();
			StyleManager.ApplicationTheme = new Office_BlackTheme();
		}
	}
}
