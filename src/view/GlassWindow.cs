/*
 * Gives a WPF window an Aero Glass frame across its client area when desktop composition is on.
 * The constructor records whether DWM is usable. Once the window handle exists, initializeGlass
 * stores the original Background and makes the HWND background transparent. Every activation
 * rechecks composition, so the window switches between glass and its stored background.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace pecastarter.view {
	/**
	 * 枠線などの一部をAeroGlassで表示することのできるウィンドウクラスです。
	 */
	public abstract class GlassWindow : Window {
		private const int WINDOWS_VISTA = 6;

		private bool _haveDwm;
		private IntPtr _hwnd;
		private MARGINS _margins;
		Brush _defaultBackground;

		[DllImport("dwmapi.dll", PreserveSig = false)]
		static extern void DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

		[DllImport("dwmapi.dll", PreserveSig = false)]
		static extern bool DwmIsCompositionEnabled();

		public GlassWindow()
		{
			_haveDwm = haveDwm();
			// Uses a Thickness of -1 on each side. Negative margins make
			// DwmExtendFrameIntoClientArea cover the whole client area.
			_margins = new MARGINS(new Thickness(-1));
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			initializeGlass();
			base.OnSourceInitialized(e);
		}

		protected override void OnActivated(EventArgs e)
		{
			updateGlass();
			base.OnActivated(e);
		}

		private bool haveDwm() {
			if(Environment.OSVersion.Version.Major < WINDOWS_VISTA) {
				// OSがVista以前の場合
				return false;
			}

			// With PreserveSig false, a failing HRESULT becomes an exception, but only a missing
			// dwmapi.dll is caught here.
			try {
				DwmIsCompositionEnabled();
			} catch(DllNotFoundException) {
				return false;
			}

			return true;
		}

		private void initializeGlass()
		{
			if(!_haveDwm) {
				return;
			}

			_hwnd = new WindowInteropHelper(this).Handle;

			if(_hwnd == IntPtr.Zero) {
				throw new InvalidOperationException();
			}

			HwndSource source = HwndSource.FromHwnd(_hwnd);
			source.CompositionTarget.BackgroundColor = Colors.Transparent;

			_defaultBackground = Background;

			updateGlass();
		}

		/**
		 * AeroGlass表示のオン/オフを適切に設定します。
		 */
		private void updateGlass()
		{
			if(!_haveDwm) {
				return;
			}

			if(DwmIsCompositionEnabled()) {
				// AeroGlass有りで起動したとき

				Background = Brushes.Transparent;
				DwmExtendFrameIntoClientArea(_hwnd, ref _margins);
			} else {
				// AeroGlass無しで起動したとき

				Background = _defaultBackground;
			}
		}
	}
}
