/*
 * Unity component that holds an array of audio clips and a two-value enum.
 */
using DG.Tweening;
using UnityEngine;

namespace block_Puzzle
{
    public class ButtonSound : MonoBehaviour
    {
        public AudioClip[] audioClips;

        public enum Type
        {
            Def, Gratz
        }
    }
}
