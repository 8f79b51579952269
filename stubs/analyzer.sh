#!/usr/bin/env bash
# Stand-in for the analyzer device over UDP (not the device itself).
# Runs as root (iproute2, socat). The program binds the same UDP port 50536 that it sends to, so the
# device lives in a network namespace "analyzer" behind a veth pair: this side 10.77.0.1/24, the
# device 10.77.0.2/24. Each line typed (or piped) in goes to the program as a device line; each
# command the program sends is printed. In the window: IP address 10.77.0.2, then Connect.
# The namespace is removed when the script ends.
set -eu
ip netns add analyzer
trap 'ip link del veth-analyzer 2>/dev/null || true; ip netns del analyzer' EXIT
ip link add veth-analyzer type veth peer name veth-device
ip link set veth-device netns analyzer
ip addr add 10.77.0.1/24 dev veth-analyzer
ip link set veth-analyzer up
ip netns exec analyzer ip addr add 10.77.0.2/24 dev veth-device
ip netns exec analyzer ip link set veth-device up
echo "analyzer stand-in at 10.77.0.2 (UDP 50536): type device lines, Ctrl-D ends" >&2
ip netns exec analyzer socat STDIO UDP-DATAGRAM:10.77.0.1:50536,bind=10.77.0.2:50536,cr
