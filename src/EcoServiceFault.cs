/*
 * Defines the fault detail that the eco service operations return on error: a text description
 * plus a FaultEcoIdEnum code, both serialized as data members so clients can branch on the code.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WCFEcoContracts
{
	[DataContract(Namespace = "WCFEcoContracts", Name = "EcoServiceFault")]
	public class EcoServiceFault
	{
		[DataMember]
		public string FaultDescription { get; set; }

		[DataMember]
		public FaultEcoIdEnum FaultId { get; set; }
	}

	/// <summary>
	/// Unlike EcoServiceFault, this contract sets no Namespace, so it takes the default data
	/// contract namespace derived from the CLR namespace.
	/// </summary>
	[DataContract(Name = "FaultEcoIdEnum")]
	public enum FaultEcoIdEnum : int
	{
		[EnumMember]
		KeyIdNotFoundException = 0,
		[EnumMember]
		NecesitaInfoActualizacionException,
		[EnumMember]
		CannotGenerateNLFException,
		[EnumMember]
		KeyNetException,
		[EnumMember]
		KeyNoserieNotFoundException,
		[EnumMember]
		KeyNoSerieIsNotForRFC,
		[EnumMember]
		KeySoftwareAlreadyInstalled,
		[EnumMember]
		KeySoftwareInvalid,
		[EnumMember]
		NeedVersion2ToUpdateKey,
		[EnumMember]
		NeedVersion3ToUpdateKey,
		[EnumMember]
		DontHasPendingActivationsException
	}
}
