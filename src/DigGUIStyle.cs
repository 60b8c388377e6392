/*
 * Holds two private textures, offTexture and normalTexture, and nothing else.
 */
using UnityEngine;

public class DigGUIStyle {
        private Texture offTexture;
        private Texture normalTexture;
}
