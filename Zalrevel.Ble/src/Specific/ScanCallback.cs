/*
 * Forwards scan results and failures to the shared Scanner. Batch results are replayed one at a
 * time as AllMatches results, and a null list or a null result is dropped.
 */
using System.Collections.Generic;
using Android.Bluetooth.LE;

namespace Zalrevel.Ble.Specific;

public class ScanCallback : Android.Bluetooth.LE.ScanCallback
{
	public override void OnScanFailed(ScanFailure errorCode)
	{
		Scanner.Instance.OnScanFailed(errorCode);
	}

	public override void OnBatchScanResults(IList<ScanResult> results)
	{
		if (results == null)
		{
			return;
		}
		foreach (ScanResult result in results)
		{
			OnScanResult(ScanCallbackType.AllMatches, result);
		}
	}

	public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
	{
		if (result != null)
		{
			Scanner.Instance.OnScanResult(callbackType, result);
		}
	}
}
