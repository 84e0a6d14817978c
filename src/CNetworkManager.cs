/*
 * Declares an empty class deriving from Singleton parameterized by CDataManager.
 */
using UnityEngine;
using LitJson;

public class CNetworkManager : Singleton<CDataManager> 
{

}
