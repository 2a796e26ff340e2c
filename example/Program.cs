// The host's part: says what the level "test" holds and starts it, as the engine would.
using UnityEngine;

Application.levels["test"] = () =>
{
    // The player comes first, so it moves before specs counts a simulated movement down.
    new GameObject("player") { transform = { position = new Vector3(1.6f, 0.5f, -13) } }.AddComponent<player>();
    new GameObject("box") { transform = { position = new Vector3(0, 0.5f, 0) }, renderer = new Renderer() };
    new GameObject("ball") { transform = { position = new Vector3(2, 0.5f, 0) }, renderer = new Renderer() };
    new GameObject("specs").AddComponent<specs>();
};
Application.Run("test", () => gunpowder.simulation);
