using UnityEngine;

/// <summary>
/// The loading screen: one LoadProgressBarC on an object of its own, made by show and removed by
/// dispose.
/// </summary>
public class LoadingScreenC
{
	private static LoadingScreenC _instance;

	private LoadProgressBarC _bar;

	private int _max = 100;

	public static LoadingScreenC getInstance()
	{
		if (_instance == null)
		{
			_instance = new LoadingScreenC();
		}

		return _instance;
	}

	/// <summary>
	/// Shows the bar at depth; progress values run from 0 to max.
	/// </summary>
	public void show(int depth, int max)
	{
		_max = max;

		if (!_bar)
		{
			_bar = new GameObject("LoadingScreen").AddComponent<LoadProgressBarC>();
		}

		_bar.setDepth(depth);
	}

	public void setProgress(string text, int value)
	{
		if (_bar)
		{
			_bar.setText(text);

			_bar.setValue(value * 100 / _max);
		}
	}

	public void dispose()
	{
		if (_bar)
		{
			_bar.dispose();

			Object.Destroy(_bar.gameObject);
		}

		_bar = null;
	}
}
