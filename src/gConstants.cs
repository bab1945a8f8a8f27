public static class gConstants
{
	//Codes sent with bad data reports
	public enum ErrorCodes
	{
		InAppNullExceptionError
	}
}
