/*
 * Contract for handing a parameterless delegate to ExecuteOnFixedUpdate, plus an Update call.
 */
using UnityEngine;

public delegate void RunDelegate();

public interface IFixedUpdate
{
	void ExecuteOnFixedUpdate(RunDelegate function);
	void Update();
}
