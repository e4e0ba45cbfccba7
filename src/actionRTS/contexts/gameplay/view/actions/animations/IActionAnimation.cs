/*
 * Timed animation contract: the caller starts it with Play, advances it with Update by a frame
 * delta, scales it with SetTimeScale and ends it with Stop, and can read prepare, main and total
 * durations.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations
{
    public interface IActionAnimation
    {
        float PrepareDuration { get; }
        float Duration { get; }
        float TotalDuration { get; }

        void Play();
        void SetTimeScale(float scale);
        void Update(float deltaTime);
        void Stop();
    }
}
