using PSXVCD.Tools;
using System.Xml.Serialization;
using PSXVCD.MobyGames;

namespace PSXVCD.OplManager
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OplManagerServiceSoapClient : System.ServiceModel.ClientBase<PSXVCD.OplManager.OplManagerServiceSoap>, PSXVCD.OplManager.OplManagerServiceSoap
    {
        
        public OplManagerServiceSoapClient()
        {
        }
        
        public OplManagerServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public OplManagerServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public OplManagerServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public OplManagerServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PSXVCD.OplManager.ArtSearchSingleResponse PSXVCD.OplManager.OplManagerServiceSoap.ArtSearchSingle(PSXVCD.OplManager.ArtSearchSingleRequest request)
        {
            return base.Channel.ArtSearchSingle(request);
        }
        
        public PSXVCD.OplManager.GameART ArtSearchSingle(string gameID)
        {
            PSXVCD.OplManager.ArtSearchSingleRequest inValue = new PSXVCD.OplManager.ArtSearchSingleRequest();
            inValue.Body = new PSXVCD.OplManager.ArtSearchSingleRequestBody();
            inValue.Body.gameID = gameID;
            PSXVCD.OplManager.ArtSearchSingleResponse retVal = ((PSXVCD.OplManager.OplManagerServiceSoap)(this)).ArtSearchSingle(inValue);
            return retVal.Body.ArtSearchSingleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PSXVCD.OplManager.ArtSearchBatchResponse PSXVCD.OplManager.OplManagerServiceSoap.ArtSearchBatch(PSXVCD.OplManager.ArtSearchBatchRequest request)
        {
            return base.Channel.ArtSearchBatch(request);
        }
        
        public PSXVCD.OplManager.GameART[] ArtSearchBatch(PSXVCD.OplManager.ArrayOfString gamesIDs)
        {
            PSXVCD.OplManager.ArtSearchBatchRequest inValue = new PSXVCD.OplManager.ArtSearchBatchRequest();
            inValue.Body = new PSXVCD.OplManager.ArtSearchBatchRequestBody();
            inValue.Body.gamesIDs = gamesIDs;
            PSXVCD.OplManager.ArtSearchBatchResponse retVal = ((PSXVCD.OplManager.OplManagerServiceSoap)(this)).ArtSearchBatch(inValue);
            return retVal.Body.ArtSearchBatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PSXVCD.OplManager.GetGameNameByIdResponse PSXVCD.OplManager.OplManagerServiceSoap.GetGameNameById(PSXVCD.OplManager.GetGameNameByIdRequest request)
        {
            return base.Channel.GetGameNameById(request);
        }
        
        public string GetGameNameById(string GameId)
        {
            PSXVCD.OplManager.GetGameNameByIdRequest inValue = new PSXVCD.OplManager.GetGameNameByIdRequest();
            inValue.Body = new PSXVCD.OplManager.GetGameNameByIdRequestBody();
            inValue.Body.GameId = GameId;
            PSXVCD.OplManager.GetGameNameByIdResponse retVal = ((PSXVCD.OplManager.OplManagerServiceSoap)(this)).GetGameNameById(inValue);
            return retVal.Body.GetGameNameByIdResult;
        }
    }
}
