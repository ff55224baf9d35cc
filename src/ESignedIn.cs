/// <summary>
/// Sign-in state: signed in, not signed in, or still pending.
/// </summary>
public enum ESignedIn
{
	SIGNED_IN, 
	NOT_SIGNED_IN,
	PENDING
}
