using UnityEngine;

// The chat's channel tabs (ChatModule.m_channels); the chat has one channel, so nothing builds or uses it yet.
public class TabContainer : MonoBehaviour
{
}
