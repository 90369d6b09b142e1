#!/usr/bin/env bash
# Stand-in for the cockpit board, a device that can't run here: socat makes a pseudo-terminal
# pair, one end linked as COM3 in the current folder for the program, the other as COM3.board,
# and every line that reaches that end is printed.
rm -f COM3 COM3.board
socat pty,link=COM3,raw,echo=0 pty,link=COM3.board,raw,echo=0 &
trap 'kill $! 2>/dev/null' EXIT
while [ ! -e COM3.board ]; do sleep 0.1; done
cat COM3.board
