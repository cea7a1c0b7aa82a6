/*
 * Base class for popups: Unity's Awake, Start and Update forward to virtual hooks, and
 * PopupManager calls OnCustomShow and OnCustomHide when showing and hiding a popup.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
	protected object[] instantiateData;

	void Awake()
	{
		OnCustomAwake();
	}

	void Start()
	{
		OnCustomStart();
	}

	void Update()
	{
		OnCustomUpdate();
	}

	protected virtual void OnCustomAwake()
	{

	}

	protected virtual void OnCustomStart()
	{

	}

	protected virtual void OnCustomUpdate()
	{

	}

	public virtual void OnCustomShow(params object[] instantiateData)
	{
		
	}

	public virtual void OnCustomHide()
	{

	}
}
