/*
 * Declares the WCF operations of the eco service; each operation lists EcoServiceFault as its
 * fault contract, so an error can reach the client as a typed fault with a FaultEcoIdEnum code and
 * description. Only signatures are declared here, and the implementing class and its binding
 * decide behavior. KeyQueryActivationsEnum is the value type of the dictionary returned by
 * GetDatosPorActivar.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace WCFEcoContracts
{
	[ServiceContract]
	public interface IEcoService
	{
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string GetNews(int modulo, int version);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string GetNewsPattern(int modulo, int version);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string GetNewVersionFormat(int modulo, int version);
		
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string[] GetLastVersionInfo(int modulo, int versionMayor);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		int GetLastNews(int modulo, int version);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string[] GetE2Cs(string c2eVal);

		/// <summary>
		/// The result is keyed by string, with one KeyQueryActivationsEnum status per key rather
		/// than a single result for the whole call.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		Dictionary<string, KeyQueryActivationsEnum> GetDatosPorActivar(Dictionary<string, string> datos);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		bool EnviaHkSerial(string idKey, string serialKey, string hkKeyId, string serialHK);

		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string SetOptionAjuste(string user, int sistema, string PPNum, string opcion);
		
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string SetOptionEmpresa(string user, string dominio, string equipo, string ip);
		
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string SetOptionUsuario(string user, string dominio, string equipo, string ip);
		
		[OperationContract]
		[FaultContract(typeof(EcoServiceFault))]
		string SetOptionDirectorio(string user, string dominio, string equipo, string ip);
	}

	/// <summary>
	/// Each member has an explicit value from 0 to 3, so reordering members keeps their integer
	/// values, while adding or renaming members changes the contract that clients see.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Name = "KeyQueryActivationsEnum")]
	public enum KeyQueryActivationsEnum : int
	{
		[System.Runtime.Serialization.EnumMember]
		NotFoundKeyId = 0,
		[System.Runtime.Serialization.EnumMember]
		DontHasActivations = 1,
		[System.Runtime.Serialization.EnumMember]
		HasActivations = 2,
		[System.Runtime.Serialization.EnumMember]
		KeyNetNotSupported = 3,
	}
}
