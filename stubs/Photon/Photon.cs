// Stand-in for Photon PUN 1 and the Photon Cloud: one client in this process, no network.
// Only this client's rooms exist, so a random join always fails. RPCs run at once on this
// object for All/AllBuffered targets; a copy that another client owns is marked by the host
// (PhotonView.isMine = false).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PunRPC : System.Attribute { }

public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

public enum ClientState { PeerCreated, ConnectedToMaster, JoinedLobby, Joined }

public enum LobbyType { Default }

public class TypedLobby
{
    public TypedLobby(string name, LobbyType type) { }
}

public class RoomOptions
{
    public byte MaxPlayers;
}

public class Room
{
    public int PlayerCount = 1;
}

public class PhotonView : MonoBehaviour
{
    public bool isMine = true;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target != PhotonTargets.All && target != PhotonTargets.AllBuffered)
        {
            return;
        }
        foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName);
            if (method != null && method.IsDefined(typeof(PunRPC)))
            {
                behaviour.Call(methodName, parameters);
            }
        }
    }
}

public static class PhotonNetwork
{
    public static ClientState connectionStateDetailed = ClientState.PeerCreated;
    public static TypedLobby lobby;
    public static Room room;
    public static string playerName = "";
    // The prefabs by name, as the Resources folder would give them; filled by the host.
    public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();
    static List<GameObject> instantiated = new List<GameObject>();

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connectionStateDetailed = ClientState.ConnectedToMaster;
        return true;
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        lobby = typedLobby;
        connectionStateDetailed = ClientState.JoinedLobby;
        return true;
    }

    public static bool JoinRandomRoom()
    {
        Callback("OnPhotonRandomJoinFailed");
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = new Room();
        lobby = typedLobby;
        connectionStateDetailed = ClientState.Joined;
        Callback("OnJoinedRoom");
        return true;
    }

    // Leaving a room removes what was instantiated in it, as PUN does.
    public static bool LeaveRoom()
    {
        foreach (GameObject gameObject in instantiated)
        {
            gameObject.Destroy();
        }
        instantiated.Clear();
        room = null;
        connectionStateDetailed = ClientState.ConnectedToMaster;
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject copy = Object.Instantiate(PrefabCache[prefabName]);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        instantiated.Add(copy);
        return copy;
    }

    static void Callback(string name)
    {
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            behaviour.Call(name);
        }
    }
}
