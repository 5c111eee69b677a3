/*
 * Contract for an in-app purchase backend: initialise and quit, query payment ability and pending
 * transactions, load products and buy one, reporting through callbacks.
 */
using UnityEngine;
using Boo.Lang;

public interface IAP
{
	bool CanMakePayments ();
	bool HasTransaction ();

	void Init (CompilerGenerated.ErrorHandler acquire_function);
	void Quit ();

	void LoadProducts (List product_identifiers, CompilerGenerated.CompleteHandler complete_handler, CompilerGenerated.ErrorHandler error_handler);
	void ClearLoadProductsCallbacks ();
	void Purchase (string product_identifier, CompilerGenerated.BoolHandler complete_handler, CompilerGenerated.ErrorHandler error_handler);
}
