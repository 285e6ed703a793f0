/*
 * Extends Mirror's NetworkManager, mostly deferring to the base class and adding logging. When the
 * server starts, it finds or spawns the game state object, spawns a database accessor from
 * Resources, and registers handlers for ranking and confidence messages. Those handlers forward
 * the data into the game state. Each new player is spawned at a start position and told its
 * address, or "Not Captured", depending on session settings.
 */
using UnityEngine;
using Mirror;


public class NewNetworkManager : NetworkManager
{
    public DatabaseAccessor database;
    public GameStateInterface gameState;

    #region Setup

    public override void OnValidate()
    {
        // base.OnValidate(); runs editor input checks
        base.OnValidate();
    }

    public override void Awake()
    {
        // base.Awake() creates singleton, initializes gameObject lists
        base.Awake();
        // Set after base.Awake, so this overrides any address set in the inspector.
        networkAddress = "localhost";
    }

    public override void Start()
    {
        // base.Start() configures headless frame rate, calls StartServer() if headless
        base.Start();
    }

    #endregion

    // base.Update() runs early updates
    public override void LateUpdate()
    {
        // Update Message Processing
        base.LateUpdate();
        // Heartbeat log every 100 frames.
        if (Time.frameCount % 100 == 0)
        {
            Debug.Log($"NewNetworkManager is working, {(int)Time.fixedTime} seconds in, {Time.frameCount} frames");
        }
    }

    public override void OnDestroy() { base.OnDestroy(); }

    // base.Stop() called on server/client destroy

    // Frame Rate

    public override void ConfigureHeadlessFrameRate() { base.ConfigureHeadlessFrameRate(); }

    public override void OnApplicationQuit() { base.OnApplicationQuit(); }

    // Scene Management

    public override void ServerChangeScene(string newSceneName)
    {
        base.ServerChangeScene(newSceneName);
    }

    /// <summary>
    /// These overrides do not call base, so any base handling for these scene events is skipped.
    /// </summary>
    public override void OnServerChangeScene(string newSceneName) { }

    public override void OnServerSceneChanged(string sceneName) { }

    public override void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) { }

    public override void OnClientSceneChanged() { base.OnClientSceneChanged(); }

    
    // Server events

    /// <param name="conn">Connection from client.</param>
    public override void OnServerConnect(NetworkConnection conn)
    {
        // Does not call base; only logs the new connection.
        Debug.Log($"New connection to server detected: ID={conn.connectionId}");
    }

    /// <param name="conn">Connection to client.</param>
    public override void OnServerReady(NetworkConnection conn)
    {
        base.OnServerReady(conn);
        Debug.Log($"Client called READY: ID={conn.connectionId}");
    }

    /// <param name="conn">Connection to client.</param>
    public override void OnServerAddPlayer(NetworkConnection conn)
    {
        // Falls back to the prefab's own transform when no start position is registered.
        Transform startPos = GetStartPosition();
        GameObject player = startPos != null
            ? Instantiate(playerPrefab, startPos.position, startPos.rotation)
            : Instantiate(playerPrefab);
        player.name = $"{playerPrefab.name} [connId={conn.connectionId}] {conn.address}";
        // Spawns the player as this connection's player object before the target call on it below.
        NetworkServer.AddPlayerForConnection(conn, player);
        // Reads the static GameStateInterface.instance, not the gameState field, to decide whether
        // to send the real address.
        player.GetComponent<Player>().TargetLogIP((GameStateInterface.instance.sessionSettings.captureIP ? conn.address : "Not Captured"));
        Debug.Log($"New player connected to Server: ID={conn.connectionId}");
    }

    /// <param name="conn">Connection from client.</param>
    public override void OnServerDisconnect(NetworkConnection conn)
    {
        Debug.Log($"Disconnecting player from Server: ID={conn.connectionId}");
        base.OnServerDisconnect(conn);
        Debug.Log($"Player disconnected from Server: ID={conn.connectionId}");
    }

    /// <param name="conn">Connection from client.</param>
    /// <param name="exception">Exception thrown from the Transport.</param>
    public override void OnServerError(NetworkConnection conn, System.Exception exception)
    {
        Debug.Log($"Transport exception detected: \n Connection details: ID={conn.connectionId} \n\n Exception details: \n message: {exception.Message}, \n source: {exception.Source}, \n data: {exception.Data}, \n trace: {exception.StackTrace}");
    }


    //Client Events
    public override void OnClientConnect()
    {
        base.OnClientConnect();
    }

    public override void OnClientDisconnect()
    {
        base.OnClientDisconnect();
    }

    /// <summary>
    /// Empty, so base client not-ready handling is skipped.
    /// </summary>
    public override void OnClientNotReady() { }

    /// <param name="exception">Exception thrown from the Transport.</param>
    public override void OnClientError(System.Exception exception)
    {
        Debug.Log(exception);
    }



    #region Host Events

    public override void OnStartHost() { }


    public override void OnStartServer()
    {
        // Order matters: gameState is set before the handlers that write into it are registered.
        CreateGameStateInterface();
        InitializeDatabaseAccessor();
        RegisterHandlers();
    }

    public override void OnStartClient() { }

    public override void OnStopHost() { }

    // OnStopServer() called after all clients disconnect.
    public override void OnStopServer() { }


    //OnStopClient() called if client stops
    public override void OnStopClient() { }

    #endregion

    private void InitializeDatabaseAccessor()
    {
        GameObject databaseAccessor_prefab = (GameObject)Resources.Load("DatabaseAccessor");
        database = Instantiate(databaseAccessor_prefab).GetComponent<DatabaseAccessor>();
        NetworkServer.Spawn(database.gameObject);
        Debug.Log($"Initializing Database Accessor: {database}");
        database.Init();
    }
    
    private void CreateGameStateInterface() {

        // Instantiate names prefab copies with a (Clone) suffix, so an existing game state object
        // is reused instead of a second one being spawned.
        if (GameObject.Find("GameStateInterface(Clone)") != null)
        {
            Debug.Log("GameStateInterface already created.");
            gameState = GameObject.Find("GameStateInterface(Clone)").GetComponent<GameStateInterface>();
            return;
        }

        // Loaded by name from a Resources folder and spawned on the server so clients receive it
        // too.
        GameObject gameStateInterface_prefab = (GameObject)Resources.Load("GameStateInterface");
        gameState = Instantiate(gameStateInterface_prefab).GetComponent<GameStateInterface>();
        NetworkServer.Spawn(gameState.gameObject);
        Debug.Log($"Created New Game State Interface: {gameState}");
    }

    private void RegisterHandlers() {

        // The true argument tells Mirror to require an authenticated connection before these
        // handlers run.
        NetworkServer.RegisterHandler<Messager.RankingMessage>(OnServerGetRanking, true);
        NetworkServer.RegisterHandler<Messager.ConfidenceMessage>(OnServerGetConfidence, true);
        Debug.Log("Registered Message Handlers on Server");
    }

    void OnServerGetRanking(NetworkConnection conn, Messager.RankingMessage msg)
    {
        Debug.Log($"Server Received Score from: {conn}\nMessage: {msg.qResponse}, {DebugLogUtils.ListToItemizedString(msg.qResponse.finalList)}");
        AddNewResponseToQuestion(msg.qResponse, conn);
    }

    void AddNewResponseToQuestion(QuestionResponse qR, NetworkConnection con)
    {
        Debug.Log($"AddResponse: server received question respose from user {qR.user}");
        gameState.AddResponse(qR, con);
    }

    void OnServerGetConfidence(NetworkConnection conn, Messager.ConfidenceMessage msg)
    {
        Debug.Log($"Server Received Score from: {conn}\nMessage: {msg.confidence}, {DebugLogUtils.ListToItemizedString(msg.confidence)}");

        // Rebuilds a ConfidenceResponse from the message fields before handing it to the game
        // state.
        ConfidenceResponse cR = new ConfidenceResponse(msg.round, msg.user, msg.confidence);
        AddNewConfidenceMeasurement(cR);
    }

    void AddNewConfidenceMeasurement(ConfidenceResponse qR)
    {
        Debug.Log($"AddResponse: server received confidence respose from user {qR.user}");
        // Uses the gameState field set in OnStartServer, so this needs the server to have started
        // first.
        gameState.AddConfidence(qR);
    }


}
