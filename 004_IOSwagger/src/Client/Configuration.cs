using System;
using RestSharp;

namespace IO.Swagger.Client {
	/// <summary>
	/// Exception factory delegate.
	/// </summary>
	public delegate Exception ExceptionFactory(String methodName, IRestResponse response);

}
